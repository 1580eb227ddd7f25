/*
 * Keeps one music object alive across scene loads: a duplicate destroys itself, and the survivor
 * publishes its AudioSource as PublicValue.MusicAudioSource so MusicToggle can play or pause it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MyPublic;

public class MusicCamera : MonoBehaviour
{
    public static MusicCamera instance;
    public static MusicCamera Instance { get { return instance; } }
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);

        PublicValue.MusicAudioSource = instance.gameObject.GetComponent<AudioSource>();
    }
}
