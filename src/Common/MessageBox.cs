/*
 * Shows a one-button dialog and keeps its texts and callback in static fields shared by every
 * caller. Show instantiates the Background prefab under the object named Canvas and sizes it. Sure
 * runs the callback, then destroys that instance and sets the time scale back to 1. confim must be
 * set before Sure is called, or Sure does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
	public enum MessageSizeType
	{
		MessageSizeType_800X400,
		MessageSizeType_800X500
	}

	public enum MessageState
	{
		MessageState_Sure,
		MessageState_Cancle
	}

	public enum GSMessageState
	{
		MessageState_Contiue,
		MessageState_GoHome
	}

	public delegate void Confim();
	public delegate void Confim2();
	public delegate void ConfimGameSetting();

	/// <summary>
	/// The one-button dialog: MessageBox2 without the cancel button, sized by its MessageSizeType.
	/// </summary>
	public class MessageBox
	{
		private static GameObject Messagebox;

		public static Confim confim;
		public static string TitleStr;
		public static string ContentStr;
		public static string SureStr;

		public static void Show(MessageSizeType type, string title, string content, string suretext)
		{
			TitleStr = title;
			// Four spaces are prepended to the content as an indent.
			ContentStr = "    "+content;
			SureStr = suretext;
			Messagebox = Resources.Load("Prefabs/Background") as GameObject;

			// The loaded prefab is replaced by its copy, so Sure destroys the copy and leaves the
			// resource intact.
			Messagebox = UnityEngine.Object.Instantiate(Messagebox, GameObject.Find("Canvas").transform);
			Messagebox.transform.localScale = new Vector3(1, 1, 1);
			Messagebox.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
			Messagebox.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
			Messagebox.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
			// The offsets are zeroed first, so this size is the one that holds.
			Messagebox.GetComponent<RectTransform>().sizeDelta = type == MessageSizeType.MessageSizeType_800X400 ? new Vector2(800, 400) : new Vector2(800, 500);
		}

		public static void Sure()
		{
			// With no callback, Sure does nothing: the dialog stays and the time scale is
			// unchanged. The callback isn't cleared afterwards, so it stays set for the next
			// dialog.
			if (confim != null)
			{
				confim.Invoke();
				GameObject.Destroy(Messagebox);
				ContentStr = null;
				// Normal speed is restored whatever the time scale was before.
				Time.timeScale = 1;
			}
		}
	}
}
