using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Left click brings an object in front of the camera for inspection with mouse rotation and a
/// raised depth-of-field focal length; E puts it back.
/// </summary>
public class Interaction : MonoBehaviour
{
    RaycastHit hit;
    public LayerMask interactMask;
    public float interactDistance = 1.1f;
    public float smoothSpeed = 0.125f;
    public float objectRotationSpeed = 75f;

    public Transform interactPos;
    public GameObject player;
    public GameObject crosshair;
    // Still assigned in the scenes, but no longer read: objects return to their own place.
    public Transform previousTransform;

    public Image interactIMG;

    GameObject hitObject;
    private bool objectInteracting;
    // Where the inspected object lay before it was picked.
    Vector3 previousPosition;
    Quaternion previousRotation;

    Volume volume;
    DepthOfField dof;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named "Global Volume" whose profile holds a Depth Of Field
        // override; otherwise dof stays null.
        volume = GameObject.Find("Global Volume").GetComponent<Volume>();
        volume.profile.TryGet(out dof);
    }

    // Update is called once per frame
    void Update()
    {
        //ray cast forward from the camera
        if (Physics.Raycast(transform.position, transform.forward, out hit, interactDistance, interactMask))
        {
            interactIMG.gameObject.SetActive(true);

            //when interacts with Object
            if (Input.GetMouseButtonDown(0))
            {
                objectInteracting = true;
                Debug.Log("Interacting With Object");
                // A click on the object already picked keeps the place it was first taken from.
                if (hitObject != hit.transform.gameObject)
                {
                    previousPosition = hit.transform.position;
                    previousRotation = hit.transform.rotation;
                }
                hitObject = hit.transform.gameObject;
                dof.focalLength.value = 32f;

            }
        }
        else
        {
            interactIMG.gameObject.SetActive(false);
        }

        // E ends inspection; the object then eases back to where it lay.
        if (objectInteracting && Input.GetKeyDown(KeyCode.E))
        {
            objectInteracting = false;
            dof.focalLength.value = 1f;
        }
        //if the player interacted with an object
        if (objectInteracting)
        {
            //player controls will be locked
            player.GetComponent<CharacterController>().enabled = false;
            player.GetComponent<PlayerMovementCC>().enabled = false;
            GetComponent<MouseLook>().enabled = false;
            crosshair.SetActive(false);
            interactIMG.gameObject.SetActive(false);

            //set the smoothness to make the object lerp smoother     
            Vector3 newPos = interactPos.position;
            // smoothSpeed is a per-frame fraction: at 0.125 the object covers one eighth of the
            // remaining distance each frame, so the approach rate follows the frame rate.
            Vector3 smoothPos = Vector3.Lerp(hitObject.transform.position, newPos, smoothSpeed);
            //the object will move towards to position created in front of the player
            hitObject.transform.position = smoothPos;

            //rotate the object around with the mouse
            //get the mouse axis to rotate
            float mouseX = Input.GetAxis("Mouse X") * objectRotationSpeed * Time.deltaTime;
            // Mouse Y turns the object around X and negative mouse X around Y.
            float mouseY = Input.GetAxis("Mouse Y") * objectRotationSpeed * Time.deltaTime;
            //play the rotation
            hitObject.transform.Rotate(new Vector3(mouseY, -mouseX, 0f));
        }
        //if you toggle of interacting with the object
        if (objectInteracting == false)
        {
            //enable the player controls
            player.GetComponent<CharacterController>().enabled = true;
            // These run every frame while not inspecting, so another script that disables these
            // components is undone on the next frame.
            player.GetComponent<PlayerMovementCC>().enabled = true;
            GetComponent<MouseLook>().enabled = true;
            crosshair.SetActive(true);

            // hitObject is kept after release, so it is pulled toward its own previous place every
            // frame.
            if (hitObject != null)
            {
                //smoothly return the object back to its previous position and rotation
                Vector3 newPos = previousPosition;
                // Same per-frame fraction as above, for position and rotation.
                Vector3 smoothPos = Vector3.Lerp(hitObject.transform.position, newPos, smoothSpeed);
                hitObject.transform.position = smoothPos;

                Quaternion newRotation = previousRotation;
                Quaternion smoothRotation = Quaternion.Lerp(hitObject.transform.rotation, newRotation, smoothSpeed);
                hitObject.transform.rotation = smoothRotation;
            }
        }


    }
}
