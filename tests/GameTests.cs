using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scenes, holds input for frames and reads what the scripts changed.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly begun Level.
    /// </summary>
    public GameTests()
    {
        // Registration comes first so the scene list that Begin and BeginWith read is filled.
        Scenes.Register();
        Host.Begin("Level");
    }

    static GameObject Find(string name)
    {
        // Yields null when no object has the name; active state is not checked, so an inactive
        // object such as the Aim is still found.
        return Host.Objects.FirstOrDefault(o => o.name == name);
    }

    static Vector3 At(string name)
    {
        // Throws a NullReferenceException when Find returns null for the name.
        return Find(name).transform.position;
    }

    /// <summary>
    /// Loads the Level afresh with a change made after it is built, before Awake.
    /// </summary>
    static void BeginWith(Action change)
    {
        // The current builder is captured before the entry is replaced, so the new lambda calls it
        // instead of recursing into itself.
        var level = Host.Scenes[1].build;
        // The change runs after the level's objects exist, so it can Find them.
        Host.Scenes[1] = ("Level", () => { level(); change(); });
        // A second BeginWith wraps the already wrapped builder, so both changes run in order and
        // the later one wins, as in the interval test, where null is set and then the Beacon
        // itself.
        Host.Begin("Level");
    }

    [Fact]
    public void AnAxisMovesItsPlayer()
    {
        // The axis name ends in the player number, so only Player2 moves and Player1 stays at x 0.
        Host.Run(10, "Horizontal_2=1");
        Assert.Equal(5f, At("Player2").x, 2);
        Assert.Equal(0f, At("Player1").x);
    }

    [Fact]
    public void ReleasingOnThePadThrowsTheOtherPlayer()
    {
        // RB_1 is pressed for one frame, then held with a sideways axis, which shows the Aim but
        // leaves Player1 at x 0.
        Host.Run(1, "RB_1");
        Host.Run(10, "RB_1", "Horizontal_1=1");
        Assert.True(Find("Aim").activeSelf);
        Assert.Equal(0f, At("Player1").x);

        var animator = Find("Player1").GetComponent<Animator>();
        // This frame with no input is the release: Launching is set on it and cleared within the
        // following ten frames.
        Host.Run(1);
        Assert.True(animator.GetBool("Launching"));
        Host.Run(10);
        Assert.False(animator.GetBool("Launching"));
        Assert.False(Find("Aim").activeSelf);
        Assert.True(At("Player2").y > 0 && At("Player2").z > 0 && At("Player2").x == 4);
    }

    [Fact]
    public void ThrowsOnlyOnThePadAndOncePerEntry()
    {
        // Moving right for 35 frames takes Player1 off the pad, so the first press throws nothing;
        // moving back for 35 frames gives a throw, and pressing again later without leaving gives
        // none.
        Host.Run(35, "Horizontal_1=1");
        Host.Run(5, "RB_1");
        Host.Run(2);
        Assert.Equal(0f, At("Player2").y);
        Host.Run(35, "Horizontal_1=-1");
        Host.Run(5, "RB_1");
        Host.Run(2);
        Assert.True(At("Player2").y > 0);
        Host.Run(100);
        Host.Run(5, "RB_1");
        Host.Run(2);
        Assert.Equal(0f, At("Player2").y);
    }

    [Fact]
    public void TheShieldDrainsTowardRedDropsWhenEmptyAndRecharges()
    {
        var damage = Find("Player2").GetComponent<CharacterDamage>();
        var material = Find("Shield2").GetComponent<Renderer>().material;
        // Read before any frame, so it is the shield's starting colour for the final comparison.
        Color own = material.color;
        // After 75 frames the shield is half drained, and the red channel reads 0.5.
        Host.Run(75, "RB_2");
        Assert.True(Find("Shield2").activeSelf);
        Assert.Equal(50f, damage.ShieldPercentage);
        Assert.Equal(0.5f, material.color.r, 2);

        Host.Run(80, "RB_2");
        Assert.False(Find("Shield2").activeSelf);
        Assert.Equal(0f, damage.ShieldPercentage);
        Assert.Equal(Color.red, material.color);

        // 160 idle frames refill the shield to 100 percent and restore its starting colour.
        Host.Run(160);
        Assert.Equal(100f, damage.ShieldPercentage);
        Assert.Equal(own, material.color);
    }

    [Fact]
    public void AShieldOfNoDurationNeverRises()
    {
        // Read from the first build, then compared with the rebuilt shield, so both builds must
        // start with the same colour.
        Color own = Find("Shield2").GetComponent<Renderer>().material.color;
        BeginWith(() => Host.Set(Find("Player2").GetComponent<CharacterDamage>(), "shieldDurationMax", 0f));
        Host.Run(10, "RB_2");
        Assert.False(Find("Shield2").activeSelf);
        Assert.Equal(own, Find("Shield2").GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void SpikesKillAnUnshieldedPlayer()
    {
        Host.Run(45, "Horizontal_1=-1");
        Assert.False(Find("Player1").activeSelf);
        Assert.True(Find("GameOverMenu").activeSelf);
    }

    [Fact]
    public void TheShieldStopsSpikesButNotTheFirewall()
    {
        // Holding RB_2 while walking into the spikes keeps Player2 alive; the firewall is then
        // placed at z -0.9 and one shielded frame still kills it.
        Host.Run(90, "Horizontal_2=-1", "RB_2");
        Assert.True(Find("Player2").activeSelf);
        Find("Firewall").transform.position = new Vector3(0, 0, -0.9f);
        Host.Run(1, "RB_2");
        Assert.False(Find("Player2").activeSelf);
        Assert.True(Find("GameOverMenu").activeSelf);
    }

    [Fact]
    public void TheCameraFollowsThePlayersFromAbove()
    {
        Host.Run(50, "Horizontal_2=1");
        Host.Run(10);
        // The camera's x is the midpoint of the two players' x values.
        Assert.Equal((At("Player1").x + At("Player2").x) / 2, At("Main Camera").x, 2);
        // A height of at least 10 above the players, plus the camera's own y offset of 10.
        Assert.True(At("Main Camera").y >= 20);
        // Back along z by its height over the cosine of its 45 degree pitch, plus the z offset of -30.
        Assert.Equal(At("Main Camera").y / MathF.Cos(MathF.PI / 4) - 30, At("Main Camera").z, 2);
    }

    [Fact]
    public void ACoinIsCountedAndShakesTheCamera()
    {
        Host.Run(20);
        Host.Run(21, "Vertical_1=1");
        Assert.Null(Find("Coin"));
        Assert.Equal(1f, coin.coins);
        // Five single frames sample the camera's x; at least one must stray from 2 by more than
        // 0.001, and twenty more frames settle it back to 2.
        var shaken = Enumerable.Range(0, 5).Select(_ => { Host.Run(1); return At("Main Camera").x; }).ToList();
        Assert.Contains(shaken, x => Math.Abs(x - 2) > 0.001f);
        Host.Run(20);
        Assert.Equal(2f, At("Main Camera").x, 3);
    }

    [Fact]
    public void Player2OnThePlateOpensTheDoorAndLeavingClosesIt()
    {
        // Walking Player2 up onto the plate raises the Door to between 1 and 3; walking further
        // off lowers it by at least 1.
        Host.Run(25, "Vertical_2=1");
        Host.Run(50);
        float opened = At("Door").y;
        Assert.InRange(opened, 1f, 3f);
        Host.Run(30, "Vertical_2=1");
        Host.Run(50);
        Assert.InRange(At("Door").y, 0f, opened - 1f);
    }

    [Fact]
    public void TheWrongBugOrOnePortalAloneDoesNothing()
    {
        var checker = Find("VictoryChecker").GetComponent<VictoryChecker>();
        // Player1 on the plate leaves the Door at y 0, and only Player2's walk makes the green
        // portal active, with no victory.
        Host.Run(40, "Horizontal_1=1");
        Host.Run(25, "Vertical_1=1");
        Host.Run(50);
        Assert.Equal(0f, At("Door").y);
        Host.Run(50, "Vertical_1=1");
        Assert.False(checker.PortalGreenActive);
        Host.Run(75, "Vertical_2=1");
        Assert.True(checker.PortalGreenActive);
        Assert.False(checker.Victory);
        Assert.Null(Find("SceneTransitionGO"));
    }

    [Fact]
    public void BothBugsInTheirPortalsWinAndFadeToTheEnd()
    {
        var music = Find("Music").GetComponent<AudioSource>();
        Host.Run(75, "Vertical_1=1", "Vertical_2=1");
        Assert.True(Find("VictoryChecker").GetComponent<VictoryChecker>().Victory);
        Host.Run(25);
        // The overlay fades toward black; music volume follows 0.4 × (1 − alpha), so alpha 0.5
        // gives 0.2.
        Assert.Equal(Color.black.r, Host.Overlay.r);
        Assert.InRange(Host.Overlay.a, 0.3f, 0.7f);
        Assert.Equal(0.4f * (1 - Host.Overlay.a), music.volume, 3);
        Host.Run(30);
        Assert.Equal("End", SceneManager.GetActiveScene().name);
        Assert.True(Host.Overlay.a > 0.5f);
        Host.Run(60);
        Assert.Equal(0f, Host.Overlay.a);
        Assert.Null(Find("SceneTransitionGO"));
    }

    [Fact]
    public void StartInTheMenuFadesIntoTheLevel()
    {
        // Replaces the Level the constructor began.
        Host.Begin("Menu");
        Host.Run(1, "Start");
        Host.Run(50);
        Assert.InRange(Host.Overlay.a, 0.3f, 0.7f);
        Host.Run(55);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("Fader"));
        // The Fader persists into the Level and is gone once the overlay is clear.
        Host.Run(110);
        Assert.Null(Find("Fader"));
        Assert.Equal(0f, Host.Overlay.a);
    }

    [Fact]
    public void TheFirewallAdvancesAndItsTextureScrolls()
    {
        Host.Run(99);
        Assert.Equal(-29f, At("Firewall").z, 3);
        // The offset is 0.5 times the time of the previous frame: with time 1.98 and step 0.02 it
        // reads 0.98.
        Assert.Equal((Time.time - Time.deltaTime) * 0.5f, Find("Firewall").GetComponent<Renderer>().material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void MusicPitchFollowsTheClosestPlayerToTheFirewall()
    {
        var music = Find("Music").GetComponent<AudioSource>();
        Host.Run(1);
        float far = music.pitch;
        Host.Run(100, "Vertical_2=-1");
        // Pitch is 2 − distance / 30, so a distance of 15 gives 1.5, and nearer means higher.
        float distance = At("Player2").z - At("Firewall").z - 0.5f;
        Assert.Equal(2 - distance / 30, music.pitch, 3);
        Assert.True(music.pitch > far);
    }

    [Fact]
    public void MusicPlaysAListedClipAfterItsDelayAtTheSetVolume()
    {
        var music = Find("Music").GetComponent<AudioSource>();
        Assert.Contains(music.clip.name, new[] { "Theme A", "Theme B" });
        Assert.False(music.isPlaying);
        Host.Run(50);
        Assert.True(music.isPlaying);
        // With a music volume of 0.5 the result is 0.4; raising it to 1 gives 0.8, while the
        // Firewall's source keeps 0.5.
        Assert.Equal(0.5f * 1 * 0.8f, music.volume);
        Singleton<AudioManager>.Instance.MusicVolume = 1;
        Assert.Equal(0.8f, music.volume);
        Assert.Equal(0.5f, Find("Firewall").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void VolumeScaleStaysWithinZeroAndOne()
    {
        var scaler = Find("Music").GetComponent<VolumeScaler>();
        // Values clamp to the range: 2 gives 1 and −1 gives 0.
        scaler.SetVolumeScale(2);
        Assert.Equal(1f, scaler.LocalVolumeScale);
        scaler.SetVolumeScale(-1);
        Assert.Equal(0f, scaler.LocalVolumeScale);
    }

    [Fact]
    public void TheBeaconTogglesAfterItsDelayThenEveryInterval()
    {
        // The light is on at 145 frames, off by 155, still off at 245 and on again by 255.
        Host.Run(145);
        Assert.True(Find("BeaconLight").activeSelf);
        Host.Run(10);
        Assert.False(Find("BeaconLight").activeSelf);
        Host.Run(90);
        Assert.False(Find("BeaconLight").activeSelf);
        Host.Run(10);
        Assert.True(Find("BeaconLight").activeSelf);
    }

    [Fact]
    public void AnIntervalWithNoTargetOrItselfDisablesItself()
    {
        BeginWith(() => Host.Set(Find("Beacon").GetComponent<ActivateInterval>(), "activationObject", null));
        // With a null target it is disabled during the load, before any frame runs.
        Assert.False(Find("Beacon").GetComponent<ActivateInterval>().enabled);
        BeginWith(() => Host.Set(Find("Beacon").GetComponent<ActivateInterval>(), "activationObject", Find("Beacon")));
        Host.Run(200);
        Assert.True(Find("Beacon").activeSelf);
        Assert.False(Find("Beacon").GetComponent<ActivateInterval>().enabled);
    }
}
