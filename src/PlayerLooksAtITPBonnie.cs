/*
 * Once the player enters this trigger, it disables player control and mouse look and narrows the
 * main camera to a 20-degree field of view. It turns the head toward the target, clears the
 * player's movement bools, starts an intense clip and, after 3.5 seconds, loads build index 9.
 * Leaving the trigger stops this per-frame work, but nothing here re-enables the controls or
 * cancels the pending load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerLooksAtITPBonnie : MonoBehaviour
{
    private bool inSight;
    public Transform jeffsHead;
    public Transform target;
    public float degreesPerSecond;
    public GameObject player;
    public Animator playerAni;
    public AudioSource intenseAudio;
    public AudioClip intenseSound;
    private bool playSoundOnce;

    // Update is called once per frame
    void Update()
    {
        Quaternion desiredRotation = Quaternion.LookRotation(target.position - jeffsHead.position);

        if (inSight)
        {
            player.GetComponent<CharacterController>().enabled = false;
            player.GetComponent<PlayerMovementCC>().enabled = false;
            Camera.main.GetComponent<MouseLook>().enabled = false;

            // The factor is a fraction of the remaining angle, not a fixed rate: at 60 fps with
            // degreesPerSecond 90, t is 1/60 × 0.25, about 0.004 per frame.
            jeffsHead.rotation = Quaternion.Lerp(jeffsHead.rotation, desiredRotation, Time.deltaTime * (degreesPerSecond / 360f));
            Camera.main.fieldOfView = 20;

            //Animation
            playerAni.SetBool("isWalking", false);
            playerAni.SetBool("isRunning", false);
            playerAni.SetBool("isLeft", false);
            playerAni.SetBool("isRight", false);
            playerAni.SetBool("isCrouching", false);
            playerAni.SetBool("isFalling", false);

            // The flag keeps the clip from restarting, and scene 9 from being loaded again, every
            // frame while inSight stays true.
            if (!playSoundOnce)
            {
                StartCoroutine(ToBeContinued());
                intenseAudio.clip = intenseSound;
                intenseAudio.Play();
                playSoundOnce = true;
            }
        }
    }

    private IEnumerator ToBeContinued()
    {
        yield return new WaitForSeconds(3.5f);
        // Loads by build index, so it depends on the scene order in the build settings.
        SceneManager.LoadScene(9);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inSight = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            inSight = false;
        }
    }


}
