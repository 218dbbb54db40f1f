/*
 * Plays one of two footstep clips through a shared source; each call replaces the clip and
 * restarts playback.
 */
using UnityEngine;
using UnityEngine.UI;

public class FootstepSound : MonoBehaviour
{
    public AudioSource Audio;
    public AudioClip footstep1;
    public AudioClip footstep2;

    public void playFootstepOne()
    {
        Audio.clip = footstep1;
        Audio.Play();
    }

    public void playFootstepTwo()
    {
        Audio.clip = footstep2;
        Audio.Play();
    }
}
