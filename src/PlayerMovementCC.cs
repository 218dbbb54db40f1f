using UnityEngine;

/// <summary>
/// Walks the player with the Horizontal and Vertical axes through its CharacterController, and
/// sets the player's animation bools from what it is doing.
/// </summary>
public class PlayerMovementCC : MonoBehaviour
{
    public Animator playerAni;
    public float walkSpeed = 3f;
    public float runSpeed = 6f;
    public float crouchSpeed = 1.5f;
    public float gravity = 9.81f;

    CharacterController controller;
    float fallSpeed;

    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        bool moving = x != 0 || z != 0;
        // Left Control crouches and wins over Left Shift.
        bool crouching = Input.GetKey(KeyCode.LeftControl);
        bool running = Input.GetKey(KeyCode.LeftShift) && moving && !crouching;
        float speed = crouching ? crouchSpeed : running ? runSpeed : walkSpeed;

        // Gravity builds up only while the controller is off the ground.
        fallSpeed = controller.isGrounded ? 0f : fallSpeed + gravity * Time.deltaTime;
        Vector3 move = (transform.right * x + transform.forward * z) * speed - Vector3.up * fallSpeed;
        controller.Move(move * Time.deltaTime);

        playerAni.SetBool("isWalking", moving && !running);
        playerAni.SetBool("isRunning", running);
        playerAni.SetBool("isLeft", x < 0);
        playerAni.SetBool("isRight", x > 0);
        playerAni.SetBool("isCrouching", crouching);
        playerAni.SetBool("isFalling", !controller.isGrounded);
    }
}
