/*
 * On press, queues "upBtn" in the shared PublicValue.eventList unless the last queued event is
 * already "upBtn", so holding or repeating does not stack copies; the label is recoloured while
 * held, and SnakeHead consumes the event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MyPublic;

public class UpBtnEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject text;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (PublicValue.eventList.Count > 0)
        {
            if (PublicValue.eventList[PublicValue.eventList.Count - 1] != "upBtn")
                PublicValue.eventList.Add("upBtn");
        }
        else
            PublicValue.eventList.Add("upBtn");
        text.GetComponent<Text>().text = "<color=#00FFFF>上</color>";
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        text.GetComponent<Text>().text = "<color=#000000>上</color>";
    }
}
