/*
 * Checks the player's scripts in scenes built for each test, driving them through the host with
 * pressed keys and set axes and stepping frames. The assertions read what the scripts leave
 * behind: transforms, enabled flags, animator bools, the cursor, UI images and a depth-of-field
 * focal length. Positions and angles are compared within a few decimal places or a range, because
 * they are reached over many frames.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void FTurnsTheFlashlightOffAndOn()
    {
        var light = Make<Light>("Flashlight");
        light.gameObject.AddComponent<Flashlight>();
        Host.Step();
        Tap(KeyCode.F);
        Assert.False(light.enabled);
        Tap(KeyCode.F);
        Assert.True(light.enabled);
    }

    [Fact]
    public void TheMouseTurnsTheBodyAndPitchesTheCameraUpTo80Degrees()
    {
        Player(new Vector3(0, 1, 0));
        Host.axes["Mouse X"] = 2;
        Host.Step();
        // One frame of Mouse X turns the player body itself, not just the camera, 5 degrees away
        // from world forward.
        Assert.Equal(5, Angle(player.transform.forward, Vector3.forward), 2);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);

        Host.axes["Mouse X"] = 0;
        Host.axes["Mouse Y"] = 100;
        Steps(0.5f);
        // Forward is a unit vector, so asin of its y is the camera pitch. The test expects the
        // pitch held at 80 degrees up here, and at 80 degrees down below.
        Assert.Equal(80, MathF.Asin(cam.transform.forward.y) * 180 / MathF.PI, 2);
        Host.axes["Mouse Y"] = -100;
        Steps(0.5f);
        Assert.Equal(-80, MathF.Asin(cam.transform.forward.y) * 180 / MathF.PI, 2);
    }

    [Fact]
    public void ALeftClickHoldsARigidbodyRStraightensItReleaseDropsAndARightClickThrows()
    {
        Player(new Vector3(0, 1, 0));
        var look = cam.GetComponent<MouseLook>();
        (look.grabIMG, look.throwIMG, look.dropIMG) = (Make<Image>("Grab"), Make<Image>("Throw"), Make<Image>("Drop"));
        look.throwSound = Source();
        look.grabMask = 1 << 8;
        look.grabPos = Make("GrabPos", new Vector3(0, 1.7f, 1)).transform;
        look.grabPos.parent = cam.transform;
        var box = Box("Box", new Vector3(0, 1.7f, 1.4f), 0.2f, 8);
        var body = box.gameObject.AddComponent<Rigidbody>();
        // Turned 90 degrees about y, the box's forward lies along world x. That is 90 degrees from
        // the forward the R key should restore.
        box.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Step();
        Assert.True(look.grabIMG.gameObject.activeSelf);

        Host.Press(KeyCode.Mouse0);
        Steps(1);
        Assert.Equal(0, Vector3.Distance(box.transform.position, look.grabPos.position), 2);
        Assert.False(look.grabIMG.gameObject.activeSelf);
        Assert.True(look.throwIMG.gameObject.activeSelf && look.dropIMG.gameObject.activeSelf);
        Host.Press(KeyCode.R);
        Host.Step();
        // After one frame the box is only part way round, so the straightening is spread over
        // frames rather than done at once.
        Assert.InRange(Angle(box.transform.forward, Vector3.forward), 1, 89);
        Steps(0.5f);
        Assert.Equal(0, Angle(box.transform.forward, Vector3.forward), 1);
        Host.Release(KeyCode.R);

        Host.Release(KeyCode.Mouse0);
        Host.Step();
        Assert.False(look.throwIMG.gameObject.activeSelf || look.dropIMG.gameObject.activeSelf);
        // Zeroing the velocity stops the host's drift. The unchanged position after the player
        // turns 90 degrees then shows that the box no longer follows grabPos.
        body.velocity = Vector3.zero;
        var dropped = box.transform.position;
        player.transform.Rotate(new Vector3(0, 90, 0));
        Host.Step();
        Assert.Equal(dropped, box.transform.position);
        Assert.False(look.grabIMG.gameObject.activeSelf);

        // Facing the box again lets the next click take hold of it before the right click throws
        // it along world +z.
        player.transform.Rotate(new Vector3(0, -90, 0));
        Host.Press(KeyCode.Mouse0);
        Host.Step();
        Tap(KeyCode.Mouse1);
        Assert.Equal(5, body.velocity.z, 1);
        Assert.True(look.throwSound.isPlaying);
        Assert.False(look.grabIMG.gameObject.activeSelf || look.throwIMG.gameObject.activeSelf || look.dropIMG.gameObject.activeSelf);
    }

    [Fact]
    public void AClickInspectsAnObjectAndEPutsItBack()
    {
        var dof = Make<UnityEngine.Rendering.Volume>("Global Volume").profile.Add<DepthOfField>();
        Player(new Vector3(0, 1, 0));
        var inspect = cam.gameObject.AddComponent<Interaction>();
        inspect.interactMask = 1 << 9;
        inspect.player = player;
        inspect.crosshair = Make("Crosshair");
        inspect.interactIMG = Make<Image>("Interact");
        inspect.interactPos = Make("InteractPos", new Vector3(0, 1.7f, 0.5f)).transform;
        inspect.interactPos.parent = cam.transform;
        // The shelf lies 1 unit to the side of the note. The later check that the note returns to
        // where it lay requires that it not go back to this starting value.
        inspect.previousTransform = Make("Shelf", new Vector3(1, 1.7f, 0.9f)).transform;
        var note = Box("Note", new Vector3(0, 1.7f, 0.9f), 0.2f, 9).transform;
        var lay = note.position;
        Host.Step();
        Assert.True(inspect.interactIMG.gameObject.activeSelf);

        Tap(KeyCode.Mouse0);
        // The volume's focal length is 32 from the click on, and back to 1 after E.
        Assert.Equal(32, dof.focalLength.value);
        Steps(1);
        Assert.Equal(0, Vector3.Distance(note.position, inspect.interactPos.position), 2);
        Assert.False(player.GetComponent<CharacterController>().enabled || player.GetComponent<PlayerMovementCC>().enabled);
        Assert.False(cam.GetComponent<MouseLook>().enabled || inspect.crosshair.activeSelf);
        Host.axes["Mouse X"] = 10;
        Steps(0.5f);
        Assert.True(Angle(note.forward, Vector3.forward) > 5);
        // With mouse look disabled, Mouse X turns the note while the camera still faces along z.
        Assert.Equal(0, cam.transform.forward.x, 3);
        // A second click while inspecting must not take the inspect position for the note's own.
        Tap(KeyCode.Mouse0);

        Tap(KeyCode.E);
        Host.axes["Mouse X"] = 0;
        Assert.Equal(1, dof.focalLength.value);
        Steps(1);
        Assert.Equal(0, Vector3.Distance(note.position, lay), 2);
        Assert.Equal(0, Angle(note.forward, Vector3.forward), 1);
        Assert.True(player.GetComponent<CharacterController>().enabled && player.GetComponent<PlayerMovementCC>().enabled);
        Assert.True(cam.GetComponent<MouseLook>().enabled && inspect.crosshair.activeSelf);
    }

    [Fact]
    public void ThePlayerFallsWalksRunsAndCrouchesAndStandsStillWhenOff()
    {
        // After the fall from y 3, the 2-tall controller's centre stops at y 1, where Move clamps
        // it and isGrounded holds.
        Player(new Vector3(0, 3, 0));
        Host.Step();
        Assert.True(playerAni.GetBool("isFalling"));
        Steps(1);
        Assert.Equal(1, player.transform.position.y, 3);
        Assert.False(playerAni.GetBool("isFalling"));

        Host.axes["Vertical"] = 1;
        Steps(1);
        // One second at walk speed 3 from z 0 gives z 3. Running at 6 for another second adds 6,
        // for z 9.
        Assert.Equal(3, player.transform.position.z, 2);
        Assert.True(playerAni.GetBool("isWalking"));
        Host.Press(KeyCode.LeftShift);
        Steps(1);
        Assert.Equal(9, player.transform.position.z, 2);
        Assert.True(playerAni.GetBool("isRunning"));
        Host.Release(KeyCode.LeftShift);
        Host.Press(KeyCode.LeftControl);
        Host.Step();
        Assert.True(playerAni.GetBool("isCrouching"));
        Host.Release(KeyCode.LeftControl);

        Host.axes["Horizontal"] = -1;
        Host.Step();
        Assert.True(playerAni.GetBool("isLeft"));
        // The host sends no Update to a disabled behaviour, so the player stays put although
        // Horizontal is still -1.
        player.GetComponent<PlayerMovementCC>().enabled = false;
        var stop = player.transform.position;
        Steps(1);
        Assert.Equal(stop, player.transform.position);
    }
}
