/*
 * Opens a door inward when E is pressed while the player is inside this trigger. Entering and
 * leaving set the prompt animator's InTrigger bool, and the InTriggerArea flag links those
 * callbacks to the key check in Update.
 */
using UnityEngine;

public class EntranceDoorsOpenIn : MonoBehaviour
{
    private bool InTriggerArea;
    public Animator doorAni;
    public Animator PressEAni;

    // Start is called before the first frame update
    void Start()
    {
        // This only switches the prompt object on; whether it shows is left to its InTrigger bool.
        PressEAni.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && InTriggerArea == true)
        {
            
            doorAni.SetTrigger("OpenIn");
            // Hides the prompt once the door opens, even though the player is still inside.
            PressEAni.SetBool("InTrigger", false);

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            
            InTriggerArea = true;
            PressEAni.SetBool("InTrigger", true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            
            InTriggerArea = false;
            PressEAni.SetBool("InTrigger", false);
        }
    }
}
