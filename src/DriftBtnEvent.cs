/*
 * Both edges of a press on the accelerate button are recorded: "driftdownBtn" on pointer down and
 * "driftupBtn" on release, with no duplicate check. The label turns cyan, then black.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MyPublic;

public class DriftBtnEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject text;
    public void OnPointerDown(PointerEventData eventData)
    {
        PublicValue.eventList.Add("driftdownBtn");
        // 设置按钮文字颜色为青色
        text.GetComponent<Text>().text = "<color=#00FFFF>加速</color>";
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PublicValue.eventList.Add("driftupBtn");
        // 设置按钮文字颜色为黑色
        text.GetComponent<Text>().text = "<color=#000000>加速</color>";
    }
}
