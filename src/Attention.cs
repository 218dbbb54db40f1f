/*
 * Freezes the player once they come within attentionDistance of Mike, plays a conversation clip,
 * turns the camera toward Mike while it plays, and restores control when it stops. Update runs
 * three checks in order each frame: the trigger fires once, the end check restores control and
 * sets conversationDone, and the look-at runs only while hasPlayedConversation is true.
 */
using UnityEngine;

public class Attention : MonoBehaviour
{
    public Transform Mike;
    public float attentionDistance = 5f;
    public Camera fpsCam;
    public Animator playerAni;
    public float degreesPerSecond;

    public AudioSource OswaldConversation;
    public AudioClip ConversationBetweenOswaldChipMike;
    bool hasPlayedConversation = false;
    public bool conversationDone = false;
    bool attentionExecuted = false;
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {

        if (Vector3.Distance(transform.position, Mike.position) <= attentionDistance && conversationDone == false&& attentionExecuted == false)
        {
            
            // Set first so the trigger block never runs again on later frames, even after the
            // conversation ends.
            attentionExecuted = true;
            Debug.Log("attention excetuted");
            playerAni.SetBool("isWalking", false);
            playerAni.SetBool("isRunning", false);
            playerAni.SetBool("isLeft", false);
            playerAni.SetBool("isRight", false);
            playerAni.SetBool("isCrouching", false);
            playerAni.SetBool("isFalling", false);
            Camera.main.GetComponent<MouseLook>().enabled = false;
            GetComponent<PlayerMovementCC>().enabled = false;
            GetComponent<CharacterController>().enabled = false;
            OswaldConversation.clip = ConversationBetweenOswaldChipMike;
            OswaldConversation.Play();
            hasPlayedConversation = true;
        }
        if (OswaldConversation.isPlaying == false && hasPlayedConversation == true)
        {
            Camera.main.GetComponent<MouseLook>().enabled = true;
            GetComponent<PlayerMovementCC>().enabled = true;
            GetComponent<CharacterController>().enabled = true;
            conversationDone = true;
            hasPlayedConversation = false;

        }
        if (hasPlayedConversation == true)
        {
            Quaternion rotationOfCamera = Quaternion.LookRotation(Mike.position - fpsCam.transform.position);
            // The Lerp factor is a fraction per frame, not an angle: with degreesPerSecond 90 and
            // a 0.02 s frame it closes 0.5% of the remaining gap.
            fpsCam.transform.rotation = Quaternion.Lerp(fpsCam.transform.rotation, rotationOfCamera, Time.deltaTime * (degreesPerSecond / 360));
        }
    }
}
