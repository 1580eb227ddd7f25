/*
 * Shows a two-button dialog by instantiating a prefab under the Canvas, and keeps its texts in
 * public static fields for other code to read. Sure and Cancle record the chosen button in Result,
 * invoke the static confim2 callback, destroy the dialog and set Time.timeScale to 1. Only one
 * dialog instance is tracked at a time, and confim2 must be assigned before either handler runs,
 * or the handler does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
	public class MessageBox2
	{
		private static GameObject Messagebox2;

		public static MessageState Result = MessageState.MessageState_Sure;

		public static Confim2 confim2;
		public static string TitleStr2;
		public static string ContentStr2;
		public static string SureStr2;
		public static string CancleStr2;

		public static void Show(string title, string content,string suretext,string cancletext)
		{
			TitleStr2 = title;
			// The four leading spaces indent the first line of the content.
			ContentStr2 = "    "+content;	
			SureStr2 = suretext;
			CancleStr2 = cancletext;
			Messagebox2 = Resources.Load("Prefabs/Background2") as GameObject;

			// The loaded prefab reference is replaced by its instance, so Messagebox2 holds the
			// live object that the button handlers destroy.
			Messagebox2 = UnityEngine.Object.Instantiate(Messagebox2, GameObject.Find("Canvas").transform);
			Messagebox2.transform.localScale = new Vector3(1, 1, 1);
			Messagebox2.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			Messagebox2.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
			Messagebox2.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
						
		}

		public static void Sure()
		{
			if (confim2!= null)
			{
				Result = MessageState.MessageState_Sure;
				confim2.Invoke();
				GameObject.Destroy(Messagebox2);
				ContentStr2 = null;
				
				Time.timeScale = 1;
			}
		}

		public static void Cancle()
		{
			if (confim2!= null)
			{
				Result = MessageState.MessageState_Cancle;
				confim2.Invoke();
				GameObject.Destroy(Messagebox2);
				// Unlike Sure, cancelling also resets the title to a fixed default string.
				TitleStr2="标题";
				ContentStr2 = null;	
				Time.timeScale = 1;		
			}		
		}

	}


}
