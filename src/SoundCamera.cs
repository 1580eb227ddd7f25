/*
 * Keeps one sound-effect object alive across scene loads, using the same pattern as MusicCamera,
 * and publishes its AudioSource as PublicValue.SoundAudioSource. playEatSound and playDieSound
 * each set that source's clip and call Play, so a new sound replaces one still playing.
 */
using UnityEngine;
using MyPublic;

public class SoundCamera : MonoBehaviour
{
    public AudioClip eatClip;
    public AudioClip dieClip;
    public static SoundCamera instance;
    public static SoundCamera Instance { get { return instance; } }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);

        PublicValue.SoundAudioSource = instance.gameObject.GetComponent<AudioSource>();
    }

    void Start()
    {

    }

    public void playEatSound()
    {
        PublicValue.SoundAudioSource.clip = eatClip;
        PublicValue.SoundAudioSource.Play();
    }
    public void playDieSound()
    {
        PublicValue.SoundAudioSource.clip = dieClip;
        PublicValue.SoundAudioSource.Play();
    }
}
