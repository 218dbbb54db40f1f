/*
 * Plays a jumpscare timeline once, after the player has entered this trigger and then aims the
 * camera within 5 units at any of four named look-back objects.
 */
using UnityEngine;
using UnityEngine.Playables;

public class ITPBJumpscare : MonoBehaviour
{
    RaycastHit hit;
    public Transform mainCam;
    /// <summary>
    /// Never cleared, so leaving the trigger does not disarm it.
    /// </summary>
    private bool ActivateJumpscare;
    private bool JumpscareTriggered;
    public PlayableDirector jumpscareTimeline;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ActivateJumpscare = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // No layer mask is given, so a nearer collider on any layer blocks the named targets.
        if (Physics.Raycast(mainCam.position, mainCam.forward, out hit, 5f) && ActivateJumpscare == true)
        {
            if (hit.transform.name == "LookbackTriggerRight" || hit.transform.name == "LookbackTriggerLeft" || hit.transform.name == "LookbackTriggerDown" || hit.transform.name == "LookbackTriggerUp")
            {
                // Stops the timeline from restarting on every frame the look lasts.
                if(!JumpscareTriggered)
                {
                    jumpscareTimeline.Play();
                    JumpscareTriggered = true;
                }
            }
        }
    }
}
