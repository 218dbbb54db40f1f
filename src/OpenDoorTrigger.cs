/*
 * Opens a door and plays its sound the first time the player enters this trigger; isTriggered
 * blocks every later entry.
 */
using UnityEngine;

public class OpenDoorTrigger : MonoBehaviour
{
    public Animator doorAni;
    public AudioSource doorOpenSound;
    private bool isTriggered;
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player")  && !isTriggered)
        {
            doorAni.SetTrigger("Open");
            doorOpenSound.Play();
            isTriggered = true;
        }
    }
}
