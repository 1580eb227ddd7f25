using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MyPublic;

public class BtnEvent : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // 获取暂停按钮，添加事件监听
        var pauseBtn = GameObject.Find("Canvas/ControlPanel/GameArea/暂停").GetComponent<Button>();
        // Pause is not handled here. It is queued as a string in the shared event list.
        pauseBtn.onClick.AddListener(PauseBtnOnClick);
    }

    private void PauseBtnOnClick()
    {
        PublicValue.eventList.Add("pauseBtn");
    }
}
