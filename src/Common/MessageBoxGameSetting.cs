/*
 * Shows a settings dialog from a prefab under the Canvas, stores its texts in public static fields
 * and freezes the game by setting Time.timeScale to 0. The scale in effect before Show is kept in
 * tmpTimeScale; Continue restores it, while GoHomePage sets it to 1. Both handlers record the
 * choice in Result, invoke the static confim callback, destroy the dialog and reset the title and
 * content, but only when confim has been assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
	public class MessageBoxGameSetting
	{
		private static GameObject Messagebox;

		public static GSMessageState Result = GSMessageState.MessageState_Contiue;

		public static ConfimGameSetting confim;
		public static string TitleStr;
		public static string ContentStr;
		public static string ContinueStr;
		public static string GoHomeStr;

		private static float tmpTimeScale;

		public static void Show(string title, string content,string continuetext,string gohometext)
		{
			TitleStr = title;
			ContentStr = "    "+content;	
			ContinueStr = continuetext;
			GoHomeStr = gohometext;
			Messagebox = Resources.Load("Prefabs/BackgroundGameSetting") as GameObject;

			Messagebox = UnityEngine.Object.Instantiate(Messagebox, GameObject.Find("Canvas").transform);
			Messagebox.transform.localScale = new Vector3(1, 1, 1);
			Messagebox.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			Messagebox.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
			Messagebox.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);

			// Saved before freezing so that Continue can restore it; a second Show before closing
			// would save 0 here.
			tmpTimeScale = Time.timeScale;
			Time.timeScale = 0;
		}

		public static void Continue()
		{
			if (confim!= null)
			{
				Result = GSMessageState.MessageState_Contiue;
				confim.Invoke();
				GameObject.Destroy(Messagebox);
				TitleStr="标题";
				ContentStr = null;
				Time.timeScale = tmpTimeScale;
			}
		}

		public static void GoHomePage()
		{
			if (confim!= null)
			{
				Result = GSMessageState.MessageState_GoHome;
				confim.Invoke();
				GameObject.Destroy(Messagebox);
				TitleStr="标题";
				ContentStr = null;
				Time.timeScale = 1;
			}		
		}

	}


}
