using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateTeleportDelay : MonoBehaviour
{
    public GameObject TeleportTrigger;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(TheDelay());
    }

    /// <summary>
    /// Enables the teleport trigger three seconds after this object starts.
    /// </summary>
    IEnumerator TheDelay()
    {
        yield return new WaitForSeconds(3);
        TeleportTrigger.SetActive(true);
    }
}
