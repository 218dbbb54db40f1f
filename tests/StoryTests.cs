/*
 * Tests the story scripts by placing objects, moving the player or setting input, then stepping
 * time. Checks cover the Oswald conversation lock, the ball pit return, the chasing agent, the
 * Bonnie swap, the look-back jumpscare, the sight lock that loads Scene 9, build-index loading and
 * the crouch fade. Several tests bracket a timed event between two Steps calls, so their durations
 * define the script's timing.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryTests : SceneTest
{
    [Fact]
    public void OswaldsConversationFreezesThePlayerOnceAndThenGivesControlBack()
    {
        Player(new Vector3(0, 1, 0));
        var talk = player.AddComponent<Attention>();
        (talk.Mike, talk.fpsCam, talk.playerAni, talk.degreesPerSecond) = (Make("Mike", new Vector3(4, 1, 8)).transform, cam, playerAni, 1800);
        (talk.OswaldConversation, talk.ConversationBetweenOswaldChipMike) = (Make<AudioSource>("Oswald"), new AudioClip { length = 2 });
        // Holding forward makes the player walk. The two checks below show that the conversation
        // starts between 1.5 and 1.75 seconds.
        Host.axes["Vertical"] = 1;
        Steps(1.5f);
        Assert.True(playerAni.GetBool("isWalking"));
        Assert.False(talk.OswaldConversation.isPlaying);

        Steps(0.25f);
        Assert.True(talk.OswaldConversation.isPlaying && talk.OswaldConversation.clip == talk.ConversationBetweenOswaldChipMike);
        // Every movement flag on the animator is cleared while the player is frozen.
        foreach (var flag in new[] { "isWalking", "isRunning", "isLeft", "isRight", "isCrouching", "isFalling" }) Assert.False(playerAni.GetBool(flag));
        Assert.False(cam.GetComponent<MouseLook>().enabled || player.GetComponent<PlayerMovementCC>().enabled || player.GetComponent<CharacterController>().enabled);
        // At 1800 degrees a second, one second is enough for the camera to face Mike within 1
        // degree.
        Steps(1);
        Assert.InRange(Angle(cam.transform.forward, talk.Mike.position - cam.transform.position), 0, 1);

        Host.axes["Vertical"] = 0;
        // About two seconds into the conversation, the done flag is set and all three controls are
        // enabled again. The 2-second clip stops within the next half second.
        Steps(1.1f);
        Assert.True(talk.conversationDone);
        Assert.True(cam.GetComponent<MouseLook>().enabled && player.GetComponent<PlayerMovementCC>().enabled && player.GetComponent<CharacterController>().enabled);
        Steps(0.5f);
        Assert.False(talk.OswaldConversation.isPlaying);
    }

    [Fact]
    public void TheBallPitBringsThePlayerBackWithoutSpeechUntilTheStartMenu()
    {
        // InBallPit is static and survives between tests, so it is cleared first.
        BITActivated.InBallPit = false;
        // Each load steps one frame for the scene change, then adds a fresh BIT with its own
        // player and speaker. A second step runs its start-up code in the new scene.
        BITActivated Load(string scene)
        {
            SceneManager.LoadScene(scene);
            Host.Step();
            var bit = Make<BITActivated>("BIT");
            (bit.Player, bit.OswaldSpeech) = (Make("Player", new Vector3(0, 1, 0)), Source());
            Host.Step();
            return bit;
        }

        var ballPit = Load("Pizzaria BIT");
        Assert.True(BITActivated.InBallPit);
        var daytime = Load("Pizzaria Daytime");
        // The ball pit's BIT was destroyed along with its scene when the daytime scene loaded.
        Assert.True(ballPit == null);
        // Coming from the ball pit, the player is moved to a fixed spot, checked to 4 decimals,
        // and faced along +X within 2 degrees, and Oswald stays silent.
        Assert.Equal(0, Vector3.Distance(new Vector3(-37.388f, 1.242f, -17.393f), daytime.Player.transform.position), 4);
        Assert.Equal(0, Angle(new Vector3(1, 0, 0), daytime.Player.transform.forward), 2);
        Assert.False(daytime.OswaldSpeech.isPlaying);

        // After a Start Menu load, the next daytime load acts as a first visit: Oswald speaks and
        // the player stays where it was made.
        Load("Start Menu");
        daytime = Load("Pizzaria Daytime");
        Assert.True(daytime.OswaldSpeech.isPlaying);
        Assert.Equal(new Vector3(0, 1, 0), daytime.Player.transform.position);
    }

    [Fact]
    public void TheAgentChasesItsTargetAndTheJumpscarePlaysWithin1Point5Units()
    {
        var chase = Make<AlwaysFollow>("Bonnie", new Vector3(0, 0, 10));
        (chase.enemy, chase.enemyTarget, chase.Jumpscare) = (chase.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>(), Make("Player").transform, Make<PlayableDirector>("Jumpscare"));
        // Starting 10 units away, the agent reaches z ≈ 3 after 2 seconds, about 3.5 units a
        // second. Half a second later it is near z 1.25, inside the 1.5-unit range, so the
        // jumpscare plays.
        Steps(2);
        Assert.Equal(3, chase.transform.position.z, 1);
        Assert.Equal(PlayState.Paused, chase.Jumpscare.state);
        Steps(0.5f);
        Assert.Equal(PlayState.Playing, chase.Jumpscare.state);
    }

    [Fact]
    public void LookingAtBonnieWithin7UnitsSwapsThePizzeriaForTheHallway()
    {
        Player(new Vector3(0, 1, 0));
        // Bonnie sits on layer 12, tagged Enemy, 9 units ahead at eye height, which is beyond the
        // 7-unit range.
        var bonnie = Box("Bonnie", new Vector3(0, 1.7f, 9), 1, 12, tag: "Enemy");
        var swap = Make<ITPBDisappears>("Swap");
        (swap.itsme, swap.mainCam, swap.mask) = (Source(), cam.transform, 1 << 12);
        (swap.Pizzaria, swap.Hallway) = (Make("Pizzaria"), Make("Hallway", active: false));
        Host.Step();
        // At 6 units but untagged, the ray hits it and nothing swaps, so the Enemy tag is required
        // as well as the distance.
        bonnie.transform.position = new Vector3(0, 1.7f, 6);
        bonnie.gameObject.tag = "Untagged";
        Host.Step();
        Assert.True(swap.Pizzaria.activeSelf && swap.gameObject.activeSelf);

        bonnie.gameObject.tag = "Enemy";
        Host.Step();
        Assert.True(swap.itsme.isPlaying && swap.Hallway.activeSelf);
        // After the swap the Swap object switches itself off along with the pizzeria.
        Assert.False(swap.Pizzaria.activeSelf || swap.gameObject.activeSelf);
    }

    [Fact]
    public void LookingBackAfterEnteringTheTriggerPlaysTheJumpscareOnce()
    {
        Player(new Vector3(0, 1, -5));
        // A trigger box 3 units ahead on the camera's line of sight along +Z.
        Box("LookbackTriggerRight", new Vector3(0, 1.7f, -2), 1, trigger: true);
        var scare = Box("Jumpscare", new Vector3(0, 1, -10), 2, trigger: true).gameObject.AddComponent<ITPBJumpscare>();
        (scare.mainCam, scare.jumpscareTimeline) = (cam.transform, Make<PlayableDirector>("Timeline"));
        Host.Step();
        Assert.Equal(PlayState.Paused, scare.jumpscareTimeline.state);

        // The player walks into the Jumpscare trigger and back to z -5, and the timeline starts
        // there.
        player.transform.position = new Vector3(0, 1, -10);
        Host.Step();
        player.transform.position = new Vector3(0, 1, -5);
        Host.Step();
        Assert.Equal(PlayState.Playing, scare.jumpscareTimeline.state);
        // The timeline is paused by hand and stepped again, showing it never restarts.
        scare.jumpscareTimeline.state = PlayState.Paused;
        Host.Step();
        Assert.Equal(PlayState.Paused, scare.jumpscareTimeline.state);
    }

    [Fact]
    public void SeeingBonnieLocksThePlayerTurnsJeffsHeadAndLoadsScene9()
    {
        Player(new Vector3(0, 1, 0));
        // The player starts inside this trigger, so the first frames lock it in place.
        var sight = Box("Sight", new Vector3(0, 1, 0), 2, trigger: true).gameObject.AddComponent<PlayerLooksAtITPBonnie>();
        (sight.jeffsHead, sight.target, sight.degreesPerSecond) = (Make("JeffsHead", new Vector3(0, 2, 0)).transform, Make("Bonnie", new Vector3(5, 2, 0)).transform, 1800);
        (sight.player, sight.playerAni, sight.intenseAudio, sight.intenseSound) = (player, playerAni, Make<AudioSource>("Intense"), new AudioClip { length = 1 });
        Steps(0.1f);
        Assert.False(player.GetComponent<CharacterController>().enabled || player.GetComponent<PlayerMovementCC>().enabled || cam.GetComponent<MouseLook>().enabled);
        Assert.True(sight.intenseAudio.isPlaying);
        Assert.Equal(20, cam.fieldOfView);

        Steps(1.1f);
        Assert.InRange(Angle(sight.jeffsHead.forward, new Vector3(1, 0, 0)), 0, 1);
        Assert.False(sight.intenseAudio.isPlaying);
        // After 3.45 seconds the active scene is still Start Menu; by 3.55 seconds it is Scene 9,
        // index 9 in the base list.
        Steps(2.25f);
        Assert.Equal("Start Menu", SceneManager.GetActiveScene().name);
        Steps(0.1f);
        Assert.Equal("Scene 9", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NextLevelLoadsItsBuildIndexAndJumpscareRestartLoadsBonus()
    {
        var next = Make<NextLevel>("Next");
        // Build index 2 in the base constructor's list is Pizzaria BIT.
        next.LevelNumber = 2;
        next.NextScene();
        Host.Step();
        Assert.Equal("Pizzaria BIT", SceneManager.GetActiveScene().name);
        // JumpscareRestart loads Bonus, index 10, on its first frame without any call.
        Make<JumpscareRestart>("Restart");
        Host.Step();
        Assert.Equal("Bonus", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CrouchingInsideTheTeleportTriggerFadesOut()
    {
        Player(new Vector3(0, 1, 0));
        var fade = Box("TeleportTrigger", new Vector3(0, 1, 5), 2, trigger: true).gameObject.AddComponent<NextLevelFade>();
        (fade.playerAni, fade.fadeAni) = (playerAni, Make<Animator>("Fade"));
        // Crouching outside the trigger must not fade.
        playerAni.state = "Crouch Idle";
        Steps(0.1f);
        player.transform.position = new Vector3(0, 1, 5);
        // Standing inside the trigger must not fade either.
        playerAni.state = "Idle";
        Steps(0.1f);
        Assert.False(fade.fadeAni.GetBool("FadeIn"));
        // Only crouching inside the trigger sets FadeIn, within one frame.
        playerAni.state = "Crouch Idle";
        Host.Step();
        Assert.True(fade.fadeAni.GetBool("FadeIn"));
    }
}
