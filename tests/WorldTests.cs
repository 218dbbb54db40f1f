/*
 * Tests the world scripts that react to triggers, keys, collisions, animation events or time. Each
 * test builds the objects, moves the player or steps time, then reads animator flags, audio state,
 * activeSelf, transforms or PlayerPrefs. Several checks reset a flag or sound by hand, then repeat
 * the action to prove the effect happens only once.
 */
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void EntranceDoorsOpenWithEOnlyInsideTheirTrigger()
    {
        Player(new Vector3(0, 1, 0));
        var inward = Box("DoorIn", new Vector3(0, 1, 5), 2, trigger: true).gameObject.AddComponent<EntranceDoorsOpenIn>();
        var outward = Box("DoorOut", new Vector3(0, 1, -5), 2, trigger: true).gameObject.AddComponent<EntranceDoorsOpenOut>();
        (inward.doorAni, inward.PressEAni) = (Make<Animator>("In"), Make("PressE", active: false).AddComponent<Animator>());
        (outward.doorAni, outward.PressEAni) = (Make<Animator>("Out"), Make<Animator>("PressE"));
        Host.Step();
        // The inward prompt starts inactive and the first frame switches it on; the outward prompt
        // starts active.
        Assert.True(inward.PressEAni.gameObject.activeSelf);

        // Both doors follow the same path. E outside does nothing; entering sets the prompt's
        // InTrigger; E opens the door through its own trigger name and clears InTrigger; leaving
        // clears InTrigger again.
        foreach (var (door, prompt, z, trigger) in new[] { (inward.doorAni, inward.PressEAni, 5, "OpenIn"), (outward.doorAni, outward.PressEAni, -5, "OpenOut") })
        {
            player.transform.position = new Vector3(0, 1, 0);
            Host.Step();
            Tap(KeyCode.E);
            Assert.False(door.GetBool(trigger));
            player.transform.position = new Vector3(0, 1, z);
            Host.Step();
            Assert.True(prompt.GetBool("InTrigger"));
            Tap(KeyCode.E);
            Assert.True(door.GetBool(trigger));
            Assert.False(prompt.GetBool("InTrigger"));
            // InTrigger is set back by hand so that leaving can be shown to clear it.
            prompt.SetBool("InTrigger", true);
            player.transform.position = new Vector3(0, 1, 0);
            Host.Step();
            Assert.False(prompt.GetBool("InTrigger"));
        }
    }

    [Fact]
    public void OpenDoorTriggerOpensOnTheFirstEntryOnly()
    {
        Player(new Vector3(0, 1, 0));
        var trigger = Box("DoorTrigger", new Vector3(0, 1, 5), 2, trigger: true).gameObject.AddComponent<OpenDoorTrigger>();
        (trigger.doorAni, trigger.doorOpenSound) = (Make<Animator>("Door"), Source());
        player.transform.position = new Vector3(0, 1, 5);
        Host.Step();
        Assert.True(trigger.doorAni.GetBool("Open") && trigger.doorOpenSound.isPlaying);

        // Door and sound are reset by hand so that a second entry can be seen to do nothing.
        trigger.doorAni.SetBool("Open", false);
        trigger.doorOpenSound.Stop();
        player.transform.position = new Vector3(0, 1, 0);
        Host.Step();
        player.transform.position = new Vector3(0, 1, 5);
        Host.Step();
        Assert.False(trigger.doorAni.GetBool("Open") || trigger.doorOpenSound.isPlaying);
    }

    [Fact]
    public void AnimationEventsPlayTheirClips()
    {
        var doors = Make<DoorsSound>("Doors");
        (doors.Audio, doors.OpenSound, doors.CloseSound) = (Source(), new AudioClip { length = 1 }, new AudioClip { length = 1 });
        var steps = Make<FootstepSound>("Steps");
        (steps.Audio, steps.footstep1, steps.footstep2) = (Source(), new AudioClip { length = 1 }, new AudioClip { length = 1 });
        var bonnie = Make<ITBBonnieSounds>("Bonnie");
        bonnie.audioPlayer = Source();

        // These are the animation event handlers. Each puts its clip on the shared source before
        // playing, so a later call replaces the earlier clip.
        doors.OpenSoundTrigger();
        Assert.True(doors.Audio.clip == doors.OpenSound && doors.Audio.isPlaying);
        doors.CloseSoundTrigger();
        Assert.True(doors.Audio.clip == doors.CloseSound && doors.Audio.isPlaying);
        steps.playFootstepOne();
        Assert.True(steps.Audio.clip == steps.footstep1 && steps.Audio.isPlaying);
        steps.playFootstepTwo();
        Assert.True(steps.Audio.clip == steps.footstep2 && steps.Audio.isPlaying);
        // Bonnie's handler plays whatever clip its source already holds.
        bonnie.footsteps();
        Assert.True(bonnie.audioPlayer.isPlaying);
    }

    [Fact]
    public void ExecuteSoundOncePlaysOnceAndGoesWhenTheClipEnds()
    {
        Player(new Vector3(0, 1, 0));
        var once = Box("Speech", new Vector3(0, 1, 5), 2, trigger: true).gameObject.AddComponent<ExecuteSoundOnce>();
        (once.audioSource, once.audioClip) = (Make<AudioSource>("Speaker"), new AudioClip { length = 1 });
        player.transform.position = new Vector3(0, 1, 5);
        Host.Step();
        Assert.True(once.audioSource.isPlaying && once.audioSource.clip == once.audioClip);

        player.transform.position = new Vector3(0, 1, 0);
        // Leaving and re-entering during playback does not delay removal, which still comes about
        // one clip length after the first entry.
        Steps(0.25f);
        player.transform.position = new Vector3(0, 1, 5);
        Steps(0.6f);
        // A destroyed Unity object converts to false. At about 0.85 seconds the component still
        // exists; by about 1.05 seconds, past the 1-second clip, it is gone.
        Assert.True(once);
        Steps(0.2f);
        Assert.True(once == null);
    }

    [Fact]
    public void OnlyAHardImpactPlaysTheSound()
    {
        var hard = Box("Wall", new Vector3(0, 1, 2)).gameObject.AddComponent<ImpactSound>();
        var soft = Box("Wall", new Vector3(5, 1, 2)).gameObject.AddComponent<ImpactSound>();
        (hard.impactSound, soft.impactSound) = (Source(10), Source(10));
        // Both boxes start 2 units from their walls. The box at 6 units a second sounds and the
        // box at 4 does not, so the threshold lies between. The 10-second clips keep a played
        // sound audible at the check.
        Box("Fast", new Vector3(0, 1, 0)).gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 6);
        Box("Slow", new Vector3(5, 1, 0)).gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 4);
        Steps(1);
        Assert.True(hard.impactSound.isPlaying);
        Assert.False(soft.impactSound.isPlaying);
    }

    [Fact]
    public void TheTeleportTriggerTurnsOnThreeSecondsAfterStart()
    {
        var delay = Make<ActivateTeleportDelay>("Delay");
        delay.TeleportTrigger = Make("TeleportTrigger", active: false);
        // Still off at 2.9 seconds and on by 3.1 seconds, so the delay is 3 seconds.
        Steps(2.9f);
        Assert.False(delay.TeleportTrigger.activeSelf);
        Steps(0.2f);
        Assert.True(delay.TeleportTrigger.activeSelf);
    }

    [Fact]
    public void AlwaysRotateTurnsSpeedDegreesASecondAboutItsAxis()
    {
        // With no speed set, the fan turns 5 degrees about +Y in one second.
        var turning = Make<AlwaysRotate>("Fan");
        turning.rotateAxis = new Vector3(0, 1, 0);
        var still = Make<AlwaysRotate>("Sign");
        // A zero axis leaves the sign's facing unchanged.
        still.rotateAxis = Vector3.zero;
        Steps(1);
        Assert.Equal(5, Angle(turning.transform.forward, Vector3.forward), 1);
        Assert.Equal(0, Angle(still.transform.forward, Vector3.forward), 3);
    }

    [Fact]
    public void ExtraProgressSavesItsNumberOnAwake()
    {
        // The component is added to an inactive object so Awake waits until the field is set.
        // Switching the object on runs Awake, which writes the value under Extra.
        var holder = Make("Progress", active: false);
        holder.AddComponent<ExtraProgress>().playerprefsExtra = 4;
        holder.SetActive(true);
        Assert.Equal(4, PlayerPrefs.GetInt("Extra"));
    }
}
