/*
 * Checks, on buttons built outside any scene, that a direction button recolours its label while
 * pressed and queues one event per press, and that drift queues one event on press and another on
 * release; tests run one at a time because they share static state.
 */
using MyPublic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ButtonTests
{
    static T Button<T>(string label) where T : MonoBehaviour
    {
        var text = new GameObject("Text");
        text.AddComponent<Text>();
        var button = new GameObject(label).AddComponent<T>();
        typeof(T).GetField("text").SetValue(button, text);
        return button;
    }

    [Fact]
    public void DirectionButtonsQueueOneTurnEachAndDriftQueuesPressAndRelease()
    {
        PublicValue.eventListInit();
        var up = Button<UpBtnEvent>("Up");
        var left = Button<LeftBtnEvent>("Left");
        var drift = Button<DriftBtnEvent>("Drift");
        var data = new PointerEventData();

        up.OnPointerDown(data);
        Assert.Equal("<color=#00FFFF>上</color>", up.text.GetComponent<Text>().text);
        up.OnPointerUp(data);
        Assert.Equal("<color=#000000>上</color>", up.text.GetComponent<Text>().text);
        up.OnPointerDown(data);
        left.OnPointerDown(data);
        drift.OnPointerDown(data);
        drift.OnPointerUp(data);

        // Releasing a direction button queues nothing.
        Assert.Equal(new[] { "upBtn", "leftBtn", "driftdownBtn", "driftupBtn" }, PublicValue.eventList);
    }
}
