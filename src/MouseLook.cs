using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the camera pitch and the player body yaw from the mouse, and grabs, throws and straightens
/// Rigidbody objects.
/// </summary>
public class MouseLook : MonoBehaviour
{
    public Transform playerBody;
    public float mouseSensitivity = 150f;
    public float rotateObjectSens = 50f;
    float xRotation = 0f;
    RaycastHit hit;

    GameObject grabbedOBJ;
    public Transform grabPos;
    public Image grabIMG;
    public Image throwIMG;
    public Image dropIMG;
    public AudioSource throwSound;
    public LayerMask grabMask;

    // Start is called before the first frame update
    void Start()
    {
        //as soon as start it will lock the cursor in game and hide it, unity function
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Sensitivity is scaled by deltaTime: with 150 and a raw delta of 2 at 60 fps the view
        // turns 5 degrees.
        float mouseX = Input.GetAxisRaw("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxisRaw("Mouse Y") * mouseSensitivity * Time.deltaTime;

        //rotation of the camera for x axis (instead of y since x is vertical (when using arrow keys x stands for horizontal))
        xRotation -= mouseY;
        //clamp the camera mechanic so the camera cannot overlap and go behind itself
        xRotation = Mathf.Clamp(xRotation, -80f, 80f);

        //looking up and down
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        //rotation the y axis to look from left to right
        playerBody.Rotate(Vector3.up * mouseX);
        //object grabbing

        if (Input.GetMouseButtonDown(0) && Physics.Raycast(transform.position, transform.forward, out hit, 1.6f, grabMask) && hit.transform.GetComponent<Rigidbody>())
        {
            // A grab needs a left click on a Rigidbody within 1.6 units on grabMask; releasing the
            // button lets go.
            grabbedOBJ = hit.transform.gameObject;
            
        }
        else if (Input.GetMouseButtonUp(0))
        {
            grabbedOBJ = null;
            // With all three images unassigned, the rest of this frame is skipped.
            if (grabIMG == null && throwIMG == null && dropIMG == null)
            {
                return;
            }
            grabIMG.gameObject.SetActive(false);
            throwIMG.gameObject.SetActive(false);
            dropIMG.gameObject.SetActive(false);
        }
        //for the grab logo
        if (Physics.Raycast(transform.position, transform.forward, out hit, 1.6f, grabMask) && hit.transform.GetComponent<Rigidbody>())
        {
            // With grabIMG unassigned, holding and throwing are skipped for this frame.
            if (grabIMG == null)
            {
                return;
            }
            grabIMG.gameObject.SetActive(true);

        }
        else
        {
            if (grabIMG == null)
            {
                return;
            }
            grabIMG.gameObject.SetActive(false);
        }

        // Velocity is 10 times the offset, so an object 0.5 units from grabPos moves at 5 units
        // per second, slowing as it closes in.
        if (grabbedOBJ)
        {
            //object will follow the grab position as long as it is held
            //rigidbody velocity is how fast the object will move
            grabbedOBJ.GetComponent<Rigidbody>().velocity = 10 * (grabPos.position - grabbedOBJ.transform.position);
            grabIMG.gameObject.SetActive(false);
            throwIMG.gameObject.SetActive(true);
            dropIMG.gameObject.SetActive(true);
        }

        if (Input.GetMouseButtonDown(1) && grabbedOBJ)
        {
            // An impulse of 5 along grabPos forward changes velocity by 5 divided by mass: a 1 kg
            // object leaves at 5 units per second.
            grabbedOBJ.GetComponent<Rigidbody>().AddForce(grabPos.forward * 5, ForceMode.Impulse);
            grabbedOBJ = null;
            grabIMG.gameObject.SetActive(false);
            throwIMG.gameObject.SetActive(false);
            dropIMG.gameObject.SetActive(false);
            throwSound.Play();
        }

        //rotate the object when holding it 
        if (Input.GetKey(KeyCode.R) && grabbedOBJ)
        {
            // R eases the held object 30% per frame toward world-aligned rotation while the
            // velocity above keeps it following.
            Quaternion finalRotation = Quaternion.identity;
            Quaternion rotationSmooth = Quaternion.Lerp(grabbedOBJ.transform.rotation, finalRotation, 0.3f);
            grabbedOBJ.transform.rotation = rotationSmooth;
        }

    }
}
