using UnityEngine;
using UnityEngine.Playables;

public class ITPBDisappears : MonoBehaviour
{
    RaycastHit hit;
    public AudioSource itsme;
    public Transform mainCam;
    public LayerMask mask;
    public GameObject Pizzaria;
    public GameObject Hallway;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Looking at an Enemy-tagged collider within 7 units swaps the pizzeria for the hallway.
        if (Physics.Raycast(mainCam.position, mainCam.forward, out hit, 7f, mask) && hit.transform.CompareTag("Enemy"))
        {
            // Deactivating this object stops later Updates, so the swap happens once.
            this.gameObject.SetActive(false);
            itsme.Play();
            Pizzaria.SetActive(false);
            Hallway.SetActive(true);

        }
    }
}
