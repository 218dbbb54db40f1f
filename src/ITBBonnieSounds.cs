/*
 * Each call restarts whatever clip the source already holds.
 */
using UnityEngine;

public class ITBBonnieSounds : MonoBehaviour
{
    public AudioSource audioPlayer;

    public void footsteps()
    {
        audioPlayer.Play();
    }
}
