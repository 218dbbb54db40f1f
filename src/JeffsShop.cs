/*
 * Runs a shop counter. While the player is in this trigger and the camera ray within 3 units hits
 * the interact layer, a prompt shows, and E opens the shop canvas, hides the player canvas, and
 * plays a greeting and shop music. While the shop is open, E anywhere closes it with a farewell.
 * The cursor is set every frame: free and visible while the shop is open, locked and hidden
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class JeffsShop : MonoBehaviour
{
    /// <summary>
    /// Set and cleared by the trigger callbacks below.
    /// </summary>
    public bool playerInTrigger;
    private bool shopOpened;
    RaycastHit hit;
    public Camera playerCam;
    public LayerMask interactMask;
    public AudioSource jeffSpeech;
    public AudioClip whatCanIDoForYou,seeYouNextTime,Pizzaslice, Soda;
    public Canvas shopCanvas, playerCanvas;
    public Image interactLogo;
    public AudioSource shopAudio;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Requiring the shop to be closed here means E goes to the else-if below once the shop is
        // open.
        if (Physics.Raycast(playerCam.transform.position, playerCam.transform.forward, out hit, 3f, interactMask) && playerInTrigger && shopOpened == false)
        {
            interactLogo.gameObject.SetActive(true);
            if (Input.GetKeyDown(KeyCode.E))
            {
                jeffSpeech.clip = whatCanIDoForYou;
                jeffSpeech.Play();
                // Always turns false into true here, since this branch needs the shop closed.
                shopOpened = !shopOpened;
                shopCanvas.gameObject.SetActive(shopOpened);
                playerCanvas.gameObject.SetActive(!shopOpened);
                interactLogo.gameObject.SetActive(false);
                shopAudio.Play();
            }
        }
        else if (Input.GetKeyDown(KeyCode.E) && shopOpened == true)
        {
            // Reached only with the shop open, and the player may already have left the trigger.
            jeffSpeech.clip = seeYouNextTime;
            jeffSpeech.Play();
            shopOpened = !shopOpened;
            shopCanvas.gameObject.SetActive(shopOpened);
            playerCanvas.gameObject.SetActive(!shopOpened);
            shopAudio.Stop();
        }
        else
        {
            // Covers a closed shop with no valid aim, and an open shop without E.
            interactLogo.gameObject.SetActive(false);
        }

        // Because this is reapplied every frame, the cursor state follows shopOpened.
        if (shopOpened == true)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

    }
   

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInTrigger = true;   
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            playerInTrigger = false;  
        }
    }
}
