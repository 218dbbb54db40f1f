/*
 * Sells items from a starting balance of 5, shown in a text field each frame. If the balance
 * covers the price, each Buy method subtracts it, spawns an active copy of the item at its spot,
 * plays the cash sound from this object's AudioSource, and enables the teleport trigger. It also
 * destroys one voice object and enables another; pizza and soda also play a speech clip.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Playables;

public class PizzaSodaBurger : MonoBehaviour
{
    public float myMoney = 5f;
    public GameObject pizzaSlice;
    public GameObject soda;
    public GameObject burger;
    public Transform pizzaPos;
    public Transform sodaPos;
    public Transform burgerPos;
    public TextMeshProUGUI money;
    private AudioSource cashSound;
    public AudioSource jeffsSpeech;
    public AudioClip pizzaSpeech, sodaSpeech;
    public GameObject triggerToTeleport;
    public GameObject beforeIHideSound;
    public GameObject nowICanCrouchSound;

    public float pizzaPrice;
    public float sodaPrice;
    public float burgerPrice;

    // Start is called before the first frame update
    void Start()
    {
        // Start sets the prices, replacing any inspector values.
        pizzaPrice = 3f;
        sodaPrice = 2f;
        // For example, from 5, a pizza leaves 2 and then a soda leaves 0; the burger at 6 is never
        // affordable from the starting balance.
        burgerPrice = 6f;
        cashSound = GetComponent<AudioSource>();

    }
    private void Update()
    {
        money.text = myMoney.ToString();
    }

    public void BuyPizzaSlice()
    {
        if (myMoney >= pizzaPrice)
        {
            myMoney = myMoney - pizzaPrice;
            GameObject boughtPizza = Instantiate(pizzaSlice, pizzaPos.position, pizzaPos.rotation);
            // Makes the copy show even when its template is inactive.
            boughtPizza.SetActive(true);
            cashSound.Play();
            triggerToTeleport.SetActive(true);
            jeffsSpeech.clip = pizzaSpeech;
            jeffsSpeech.Play();
            // Every purchase runs this, so the object is gone after the first one.
            Destroy(beforeIHideSound);
            nowICanCrouchSound.SetActive(true);
        }
    }
    public void BuySoda()
    {
        if (myMoney >= sodaPrice)
        {
            myMoney = myMoney - sodaPrice;
            GameObject boughtSoda = Instantiate(soda, sodaPos.position, sodaPos.rotation);
            boughtSoda.SetActive(true);
            cashSound.Play();
            triggerToTeleport.SetActive(true);
            jeffsSpeech.clip = sodaSpeech;
            jeffsSpeech.Play();
            Destroy(beforeIHideSound);
            nowICanCrouchSound.SetActive(true);
        }
    }
    public void BuyBurger()
    {
        // Unlike the other two, the burger plays no speech clip.
        if(myMoney >= burgerPrice)
        {
            myMoney = myMoney - burgerPrice;
            GameObject boughtBurger = Instantiate(burger, burgerPos.position, burgerPos.rotation);
            boughtBurger.SetActive(true);
            cashSound.Play();
            triggerToTeleport.SetActive(true);
            Destroy(beforeIHideSound);
            nowICanCrouchSound.SetActive(true);

        }
    }
}
