/*
 * Pressing the button appends "leftBtn" to PublicValue.eventList unless that is already the last
 * entry, and an empty list always gets it. The label is cyan while held and black after release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MyPublic;

public class LeftBtnEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject text;
    public void OnPointerDown(PointerEventData eventData)
    {
        // Comparing with the last entry only means a left, right, left sequence still queues all
        // three.
        if (PublicValue.eventList.Count > 0) {
            // 如果将要加入的事件和最后一个事件不同，才添加
            if (PublicValue.eventList[PublicValue.eventList.Count - 1] != "leftBtn")
            {
                PublicValue.eventList.Add("leftBtn");
            }
        }
        else {
            PublicValue.eventList.Add("leftBtn");
        }
        // 设置按钮文字颜色为青色
        text.GetComponent<Text>().text = "<color=#00FFFF>左</color>";
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // 设置按钮文字颜色为黑色
        text.GetComponent<Text>().text = "<color=#000000>左</color>";
    }
}
