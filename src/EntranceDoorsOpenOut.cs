/*
 * Same as the inward door but fires OpenOut. Start does nothing, so the prompt object keeps the
 * active state it has in the scene.
 */
using UnityEngine;

public class EntranceDoorsOpenOut : MonoBehaviour
{
    /// <summary>
    /// Set by the trigger callbacks, read by Update's E check.
    /// </summary>
    private bool InTriggerArea;
    public Animator doorAni;
    public Animator PressEAni;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && InTriggerArea == true)
        {
            doorAni.SetTrigger("OpenOut");
            // Hides the prompt after opening while the player is still inside.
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
