/*
 * Toggles the Light on this object with F; the Light is looked up once in Start, before Update
 * runs.
 */
using UnityEngine;

public class Flashlight : MonoBehaviour
{
    private Light flashLight;

    void Start()
    {
        flashLight = gameObject.GetComponent<Light>();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            flashLight.enabled = !flashLight.enabled;
        }
    }
}
