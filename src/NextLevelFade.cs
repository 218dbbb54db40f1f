/*
 * Sets the fade animator's FadeIn trigger while the player stands in this trigger and the player
 * animator's base layer is in the Crouch Idle state.
 */
using UnityEngine;

public class NextLevelFade : MonoBehaviour
{
    public bool inTrigger;
    public Animator playerAni;
    public Animator fadeAni;

    // Update is called once per frame
    void Update()
    {
        
        if (inTrigger)
        {
            // Checked every frame, so FadeIn is set again on each frame the player stays crouched
            // here.
            if (playerAni.GetCurrentAnimatorStateInfo(0).IsName("Crouch Idle"))
            {
                fadeAni.SetTrigger("FadeIn");
            }
        }
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inTrigger = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inTrigger = false;
        }
    }
}
