/*
 * Binds a UI Toggle to the shared music flag: Awake sets the toggle from PublicValue.MusicOn, and
 * each later change stores the new flag and plays or pauses the shared music source.
 */
using UnityEngine;
using UnityEngine.UI;
using MyPublic;

public class MusicToggle : MonoBehaviour
{
    public Toggle musictoggle;

    private void Awake()
    {
        GetComponent<Toggle>().onValueChanged.AddListener(OnValueChanged);

        if (PublicValue.MusicOn)
        {
            musictoggle.isOn = true;
        }
        else
        {
            musictoggle.isOn = false;
        }
    }

    void Start()
    {
    }

    void OnValueChanged(bool value)
    {
        if (value)
        {
            PublicValue.MusicOn = true;
            PublicValue.MusicAudioSource.Play();
        }
        else
        {
            PublicValue.MusicOn = false;
            PublicValue.MusicAudioSource.Pause();

        }
    }
}
