/*
 * Drives the three shop scripts through a player's inputs. JeffsShop opens on E when the camera
 * ray meets the counter from inside its trigger, and closes on E from anywhere. PizzaSodaBurger
 * buys items from a starting balance of 5. GrabWatch is taken with a click once it is within
 * reach.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    [Fact]
    public void EOpensTheShopLookingAtTheCounterFromInsideAndClosesItFromAnywhere()
    {
        Player(new Vector3(0, 1, 0));
        // The counter sits on layer 10 at eye height, 2.2 ahead. The camera ray along +Z hits it,
        // and the mask 1 << 10 selects only that layer.
        Box("Counter", new Vector3(0, 1.7f, 2.2f), 0.6f, 10);
        var shop = Box("ShopTrigger", new Vector3(0, 1, 2.5f), 2, trigger: true).gameObject.AddComponent<JeffsShop>();
        (shop.playerCam, shop.interactMask, shop.jeffSpeech, shop.shopAudio) = (cam, 1 << 10, Source(), Source(30));
        (shop.whatCanIDoForYou, shop.seeYouNextTime) = (new AudioClip { length = 1 }, new AudioClip { length = 1 });
        (shop.shopCanvas, shop.playerCanvas, shop.interactLogo) = (Make<Canvas>("Shop"), Make<Canvas>("HUD"), Make<Image>("Logo"));
        // The shop canvas starts hidden so that opening can be checked through activeSelf.
        shop.shopCanvas.gameObject.SetActive(false);
        Host.Step();
        Tap(KeyCode.E);
        // At z 0 the player is outside the trigger and 2.2 from the counter, so E shows neither
        // the prompt nor the shop.
        Assert.False(shop.interactLogo.gameObject.activeSelf || shop.shopCanvas.gameObject.activeSelf);

        // One unit from the counter, inside the trigger. Steps(0.1f) gives the trigger and the ray
        // several frames to register.
        player.transform.position = new Vector3(0, 1, 1.2f);
        Steps(0.1f);
        Assert.True(shop.interactLogo.gameObject.activeSelf);
        Tap(KeyCode.E);
        // shopAudio was built with a 30-second clip, so the shop music is still playing here.
        Assert.True(shop.jeffSpeech.clip == shop.whatCanIDoForYou && shop.shopAudio.isPlaying);
        Assert.True(shop.shopCanvas.gameObject.activeSelf);
        Assert.False(shop.playerCanvas.gameObject.activeSelf || shop.interactLogo.gameObject.activeSelf);
        Assert.True(Cursor.lockState == CursorLockMode.None && Cursor.visible);

        // Five units behind the start and outside the trigger, showing that E closes the shop from
        // anywhere.
        player.transform.position = new Vector3(0, 1, -5);
        Steps(0.1f);
        Tap(KeyCode.E);
        Assert.True(shop.jeffSpeech.clip == shop.seeYouNextTime && shop.jeffSpeech.isPlaying);
        Assert.False(shop.shopCanvas.gameObject.activeSelf || shop.shopAudio.isPlaying);
        Assert.True(shop.playerCanvas.gameObject.activeSelf);
        // Closing hands the cursor back to the game: it is locked and hidden again.
        Assert.True(Cursor.lockState == CursorLockMode.Locked && !Cursor.visible);
    }

    [Fact]
    public void FiveBuysAPizzaSliceAndASodaButNotABurger()
    {
        var shop = Make<PizzaSodaBurger>("Register");
        // The soda purchase plays the register's own AudioSource, and the burger purchase must
        // leave it silent.
        shop.gameObject.AddComponent<AudioSource>().clip = new AudioClip { length = 1 };
        (shop.pizzaSlice, shop.soda, shop.burger) = (Make("Pizza", active: false), Make("Soda", active: false), Make("Burger", active: false));
        (shop.pizzaPos, shop.sodaPos, shop.burgerPos) = (Make("PizzaPos", new Vector3(1, 1, 0)).transform, Make("SodaPos", new Vector3(2, 1, 0)).transform, Make("BurgerPos").transform);
        (shop.money, shop.jeffsSpeech) = (Make<TextMeshProUGUI>("Money"), Make<AudioSource>("Jeff"));
        (shop.pizzaSpeech, shop.sodaSpeech) = (new AudioClip { length = 1 }, new AudioClip { length = 1 });
        (shop.triggerToTeleport, shop.nowICanCrouchSound) = (Make("TeleportTrigger", active: false), Make("NowICanCrouch", active: false));
        // An active object that the soda purchase destroys; the check further down relies on
        // Unity's null comparison.
        shop.beforeIHideSound = Make("BeforeIHide");
        Host.Step();
        // The first Step runs start-up, which writes the starting money of 5 into the text.
        Assert.Equal("5", shop.money.text);

        // With 5 to spend, the burger purchase does nothing: no clone appears, no sound plays and
        // the teleport trigger stays off.
        shop.BuyBurger();
        Host.Step();
        Assert.Null(GameObject.Find("Burger(Clone)"));
        Assert.False(shop.GetComponent<AudioSource>().isPlaying || shop.triggerToTeleport.activeSelf);

        shop.BuyPizzaSlice();
        // Instantiate names the copy Pizza(Clone). The pizza speech starts at once, without a
        // Step.
        Assert.Equal(shop.pizzaPos.position, GameObject.Find("Pizza(Clone)").transform.position);
        Assert.True(shop.jeffsSpeech.clip == shop.pizzaSpeech && shop.jeffsSpeech.isPlaying);
        shop.BuySoda();
        Host.Step();
        Assert.Equal(shop.sodaPos.position, GameObject.Find("Soda(Clone)").transform.position);
        Assert.True(shop.jeffsSpeech.clip == shop.sodaSpeech && shop.GetComponent<AudioSource>().isPlaying);
        Assert.True(shop.triggerToTeleport.activeSelf && shop.nowICanCrouchSound.activeSelf);
        Assert.True(shop.beforeIHideSound == null);
        // Pizza and soda together spend the whole 5, leaving 0.
        Assert.Equal("0", shop.money.text);
    }

    [Fact]
    public void ClickingTheWatchTakesItAndPlaysTheSpeech()
    {
        Player(new Vector3(0, 1, 0));
        // The watch sits on layer 11 at z 3. The grab image stays hidden there but shows at z 1.5,
        // so the reach lies between 1.5 and 3 units from the eye.
        var watch = Box("watch", new Vector3(0, 1.7f, 3), 0.2f, 11).gameObject.AddComponent<GrabWatch>();
        (watch.playerCam, watch.interactable, watch.grabIMG) = (cam, 1 << 11, Make<Image>("Grab"));
        (watch.goIntoCarInteracting, watch.beforeILeaveSpeech) = (Make("GoIntoCar", active: false), Make("BeforeILeave"));
        (watch.playerSpeech, watch.speechClip) = (Make<AudioSource>("Speech"), new AudioClip { length = 1 });
        Host.Step();
        Assert.False(watch.grabIMG.gameObject.activeSelf);

        watch.transform.position = new Vector3(0, 1.7f, 1.5f);
        Host.Step();
        Assert.True(watch.grabIMG.gameObject.activeSelf);
        Tap(KeyCode.Mouse0);
        Assert.True(watch.goIntoCarInteracting.activeSelf);
        Assert.True(watch.playerSpeech.clip == watch.speechClip && watch.playerSpeech.isPlaying);
        // A destroyed Unity object compares equal to null while the C# reference remains. That is
        // why reading watch.beforeILeaveSpeech after destruction still works.
        Assert.True(watch == null && watch.beforeILeaveSpeech == null);
    }
}
