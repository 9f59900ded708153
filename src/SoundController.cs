using UnityEngine;

/// <summary>
/// Music and effects, on the GameController's object. audioOthers plays the effects.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioSource audioMusic;
    public AudioSource audioOthers;
    public AudioClip buttonClickSound;
    public AudioClip voiceSound;

    void Start()
    {
        if (Constants.isMusicOn())
        {
            audioMusic.Play();
        }
    }

    public void ButtonClick()
    {
        audioOthers.PlayOneShot(buttonClickSound);
    }

    public void VoiceSound()
    {
        audioOthers.PlayOneShot(voiceSound);
    }

    public void StopMusic()
    {
        audioMusic.Stop();
    }
}
