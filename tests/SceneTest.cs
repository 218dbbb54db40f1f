/*
 * Shared setup for the scene tests. The constructor resets Host with an ordered list of scene
 * names, and the helpers build objects, colliders, speakers and a first-person player. Each test
 * builds what it needs, wires the fields of the component under test, then advances frames with
 * Host.Step, Steps or Tap before asserting. Tests run one at a time because they share static
 * state such as Host, Cursor, PlayerPrefs and the active scene.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds scene objects as the editor would, and steps the stand-in engine.
public abstract class SceneTest
{
    /// <summary>
    /// Set only by Player, so these stay null in tests that never call it.
    /// </summary>
    protected GameObject player;
    protected Animator playerAni;
    protected Camera cam;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from a fresh reset. The
    /// tests treat this order as build indices: Start Menu is 0, Pizzaria BIT is 2, Scene 9 is 9
    /// and Bonus is 10.
    /// </summary>
    protected SceneTest() => Host.Reset("Start Menu", "Pizzaria Daytime", "Pizzaria BIT", "Scene 3", "Scene 4", "Scene 5", "Scene 6", "Scene 7", "Scene 8", "Scene 9", "Bonus");

    protected static GameObject Make(string name, Vector3 position = default, bool active = true, int layer = 0, string tag = "Untagged")
    {
        var obj = new GameObject(name) { layer = layer, tag = tag };
        obj.transform.position = position;
        // With active: false the object starts switched off, so a script can turn it on later and
        // a test can check activeSelf.
        obj.SetActive(active);
        return obj;
    }

    protected static T Make<T>(string name, Vector3 position = default) where T : Component, new() => Make(name, position).AddComponent<T>();

    protected static Collider Box(string name, Vector3 position, float size = 1, int layer = 0, bool trigger = false, string tag = "Untagged")
    {
        var box = Make(name, position, true, layer, tag).AddComponent<Collider>();
        // One number sets all three axes, so every box is a cube.
        box.size = new Vector3(size, size, size);
        box.isTrigger = trigger;
        return box;
    }

    protected static AudioSource Source(float length = 1)
    {
        var source = Make<AudioSource>("Speaker");
        // The clip length controls how long the source counts as playing, so a long clip keeps a
        // sound on through a whole check.
        source.clip = new AudioClip { length = length };
        return source;
    }

    // The player standing on the ground, with its camera at eye height looking along +Z.
    protected void Player(Vector3 position)
    {
        player = Make("Player", position, tag: "Player");
        player.AddComponent<CharacterController>();
        playerAni = player.AddComponent<Animator>();
        player.AddComponent<PlayerMovementCC>().playerAni = playerAni;
        // The eye sits 0.7 above the body, so a player at y 1 looks from y 1.7. The tests place
        // counters, watches and Bonnie at that height.
        var eye = Make("Main Camera", position + new Vector3(0, 0.7f, 0), tag: "MainCamera");
        eye.transform.parent = player.transform;
        cam = eye.AddComponent<Camera>();
        eye.AddComponent<MouseLook>().playerBody = player.transform;
    }

    protected static void Steps(float seconds)
    {
        // Runs round(seconds / deltaTime) frames. With a delta time of 0.02, Steps(0.1f) runs 5
        // frames and Steps(1.1f) runs 55.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Host.Step();
    }

    protected static void Tap(KeyCode key)
    {
        // The key is held for exactly one Host.Step and released afterwards, so a script sees one
        // press.
        Host.Press(key);
        Host.Step();
        Host.Release(key);
    }

    /// <summary>
    /// Clamping stops rounding from pushing the cosine past ±1, where Acos would return NaN. A
    /// zero-length vector still gives NaN. For example, (1,0,0) and (0,0,1) give acos 0, which is
    /// 90 degrees.
    /// </summary>
    protected static float Angle(Vector3 a, Vector3 b) =>
        MathF.Acos(Math.Clamp((a.x * b.x + a.y * b.y + a.z * b.z) / (a.magnitude * b.magnitude), -1, 1)) * 180 / MathF.PI;
}
