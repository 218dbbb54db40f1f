/*
 * Plays an open or close clip through one shared source; each call swaps the clip and restarts it,
 * cutting off any sound already playing.
 */
using UnityEngine;

public class DoorsSound : MonoBehaviour
{
    public AudioClip OpenSound;
    public AudioClip CloseSound;
    public AudioSource Audio;



    public void OpenSoundTrigger()
    {
        Audio.clip = OpenSound;
        Audio.Play();

    }

    public void CloseSoundTrigger()
    {
        Audio.clip = CloseSound;
        Audio.Play();
    }
}
