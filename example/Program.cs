// Builds the shop corner of the daytime pizzeria from the game's scripts, wires them as the inspector
// would, and plays it frame by frame with scripted input.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Clears the host's world and makes "Pizzaria Daytime" the active scene name, with no other scene
// to load.
Host.Reset("Pizzaria Daytime");
// Only the counter goes on this layer, so the shop's interactMask of 1 << 8 = 256 lets its
// raycasts see nothing else.
const int InteractLayer = 8;

// The GameObject constructor registers the object with the host. An object made inactive gets no
// Awake for its components until it is activated.
GameObject Make(string name, Vector3 position, bool active = true)
{
    var obj = new GameObject(name);
    obj.transform.position = position;
    obj.SetActive(active);
    return obj;
}

// Gives an axis-aligned cube with edges of the given size, centred on position.
Collider Box(string name, Vector3 position, float size, bool trigger = false)
{
    var box = Make(name, position).AddComponent<Collider>();
    (box.size, box.isTrigger) = (new Vector3(size, size, size), trigger);
    return box;
}

AudioSource Sound(GameObject on, float length)
{
    var source = on.AddComponent<AudioSource>();
    source.clip = new AudioClip { length = length };
    return source;
}

// The player, with its camera at eye height under it.
var player = Make("Player", new Vector3(0, 1, 0));
player.tag = "Player";
player.AddComponent<CharacterController>();
var playerAni = player.AddComponent<Animator>();
player.AddComponent<PlayerMovementCC>().playerAni = playerAni;
// Made at world height 1.7 before it is parented. The parent setter keeps it there, 0.7 above the
// player's centre, and from then on it moves and turns with the player.
var eye = Make("Main Camera", new Vector3(0, 1.7f, 0));
(eye.tag, eye.transform.parent) = ("MainCamera", player.transform);
var cam = eye.AddComponent<Camera>();
eye.AddComponent<MouseLook>().playerBody = player.transform;
eye.AddComponent<Light>();
eye.AddComponent<Flashlight>();
var playerCanvas = Make("Player Canvas", Vector3.zero).AddComponent<Canvas>();

// Jeff's counter, the trigger in front of it, and the register behind its buttons.
Box("Counter", new Vector3(0, 1, 4), 2).gameObject.layer = InteractLayer;
// The 3-unit trigger spans z 1.5 to 4.5, in front of the counter at z 3 to 5. The player's 1-wide
// box overlaps it once its centre passes z 1, and meets the counter only past z 2.5.
var shop = Box("Shop Trigger", new Vector3(0, 1, 3), 3, true).gameObject.AddComponent<JeffsShop>();
(shop.playerCam, shop.interactMask, shop.playerCanvas) = (cam, 1 << InteractLayer, playerCanvas);
(shop.jeffSpeech, shop.whatCanIDoForYou, shop.seeYouNextTime) = (Sound(Make("Jeff", new Vector3(0, 1.7f, 5)), 2), new AudioClip { length = 2 }, new AudioClip { length = 2 });
(shop.shopAudio, shop.interactLogo) = (Sound(Make("Shop Music", Vector3.zero), 60), Make("Interact Logo", Vector3.zero).AddComponent<Image>());
shop.shopCanvas = Make("Shop Canvas", Vector3.zero, false).AddComponent<Canvas>();

var register = Make("Register", new Vector3(0, 2, 4)).AddComponent<PizzaSodaBurger>();
Sound(register.gameObject, 0.5f);
(register.pizzaSlice, register.soda, register.burger) = (Make("Pizza slice", Vector3.zero, false), Make("Soda", Vector3.zero, false), Make("Burger", Vector3.zero, false));
(register.pizzaPos, register.sodaPos, register.burgerPos) = (Make("Pizza Spot", new Vector3(-0.5f, 2.1f, 4)).transform, Make("Soda Spot", new Vector3(0, 2.1f, 4)).transform, Make("Burger Spot", new Vector3(0.5f, 2.1f, 4)).transform);
(register.money, register.jeffsSpeech) = (Make("Money", Vector3.zero).AddComponent<TextMeshProUGUI>(), shop.jeffSpeech);
(register.pizzaSpeech, register.sodaSpeech) = (new AudioClip { length = 2 }, new AudioClip { length = 2 });
(register.beforeIHideSound, register.nowICanCrouchSound) = (Make("Before I Hide", Vector3.zero), Make("Now I Can Crouch", Vector3.zero, false));

// The teleport trigger that buying turns on.
register.triggerToTeleport = Box("Teleport Trigger", new Vector3(4, 1, 1.5f), 2, true).gameObject;
// Inactive, so the host leaves its collider out of the overlap checks until something activates
// it.
register.triggerToTeleport.SetActive(false);
// Added while the trigger is inactive, so the fade gets its Awake only when the trigger is first
// activated.
var fade = register.triggerToTeleport.AddComponent<NextLevelFade>();
(fade.playerAni, fade.fadeAni) = (playerAni, Make("Fade", Vector3.zero).AddComponent<Animator>());

// Steps the frames; the crouch bool picks the state, as the player's controller asset would.
void Play(float seconds)
{
    for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
    {
        Host.Step();
        playerAni.state = playerAni.GetBool("isCrouching") ? "Crouch Idle" : "Idle";
    }
}

// The key counts as down only in the first of the six frames. It stays held through all six, and
// counts as up in the frame after Release.
void Tap(KeyCode key)
{
    Host.Press(key);
    Play(0.1f);
    Host.Release(key);
}

void Report(string step)
{
    // Find matches only active objects, so a clone that is still inactive does not count as
    // spawned.
    var spawned = new[] { "Pizza slice", "Soda", "Burger" }.Where(item => GameObject.Find(item + "(Clone)") != null);
    Console.WriteLine($"{step,-34} shop {(shop.shopCanvas.gameObject.activeSelf ? "open" : "closed")}, money {register.money.text}, " +
        $"cursor {Cursor.lockState}, spawned [{string.Join(", ", spawned)}], fade {(fade.fadeAni.GetBool("FadeIn") ? "fired" : "not fired")}");
}

// 30 frames at walk speed 3 carry the player from z 0 to z 1.5, inside the shop trigger but short
// of the counter.
Host.axes["Vertical"] = 1;
Play(0.5f);
Host.axes["Vertical"] = 0;
Play(0.1f);
Report($"walk to the counter (logo {(shop.interactLogo.gameObject.activeSelf ? "on" : "off")}):");
Tap(KeyCode.E);
Report("press E:");
register.BuyPizzaSlice();
Play(0.1f);
Report("buy a pizza slice (3):");
register.BuySoda();
Play(0.1f);
Report("buy a soda (2):");
register.BuyBurger();
Play(0.1f);
Report("buy a burger (6, too dear):");
Tap(KeyCode.E);
Report("press E:");
Host.axes["Horizontal"] = 1;
// 72 frames at 3 units a second move the player 3.6 to its right from x 0. That passes x 2.5,
// where its box meets the teleport trigger spanning x 3 to 5.
Play(1.2f);
Host.axes["Horizontal"] = 0;
Report("walk into the teleport trigger:");
// Left Control stays held from here on, so the movement script keeps isCrouching set and Play
// reports the crouch state.
Host.Press(KeyCode.LeftControl);
Play(0.1f);
Report("crouch:");
