/*
 * Plays a clip the first time the player enters the trigger, then destroys its own object once the
 * source stops playing.
 */
using UnityEngine;

public class ExecuteSoundOnce : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClip;
    private bool Executed;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !Executed)
        {
            audioSource.clip = audioClip;
            audioSource.Play();
            Executed = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Executed must be set first, so the object waits for the clip to start and finish.
        if (!audioSource.isPlaying && Executed)
        {
            Destroy(gameObject);
        }
    }
}
