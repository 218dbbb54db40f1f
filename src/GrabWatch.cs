using UnityEngine;
using UnityEngine.UI;

public class GrabWatch : MonoBehaviour
{
    RaycastHit hit;
    public LayerMask interactable;
    public GameObject goIntoCarInteracting;
    public AudioSource playerSpeech;
    public AudioClip speechClip;
    public GameObject beforeILeaveSpeech;
    public Camera playerCam;
    public Image grabIMG;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //ray cast forward from the camera
        if (Physics.Raycast(playerCam.transform.position, playerCam.transform.forward, out hit, 2f, interactable) && hit.transform.name == "watch")
        {
            // Shown only while a ray within 2 units hits an object named "watch" on the
            // interactable layer.
            grabIMG.gameObject.SetActive(true);

            //when interacts with Object it will disappear
            if (Input.GetMouseButtonDown(0))
            {
                goIntoCarInteracting.SetActive(true);
                playerSpeech.clip = speechClip;
                playerSpeech.Play();
                // Hide the prompt now: once this object is gone nothing else does.
                grabIMG.gameObject.SetActive(false);
                // Destroy takes effect at the end of the frame, so the lines below still run.
                Destroy(gameObject);
                // The speech object is only destroyed while it still exists.
                if (beforeILeaveSpeech == null)
                {
                    return;
                }
                Destroy(beforeILeaveSpeech);
            }
        } else
        {
            grabIMG.gameObject.SetActive(false);
        }

    }
}
