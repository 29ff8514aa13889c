/*
 * Builds each scene's objects in code and wires their fields and listeners through Host.Set, which
 * reaches private fields too. Host calls a builder only when its scene loads, and wakes the new
 * objects after the builder returns, so every field set here is in place before Awake. Spawn and
 * Box make the plain objects and trigger boxes; Player and Arrival repeat the wiring each player
 * and each arrival trigger needs.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The game's scenes in build order, built in code where Unity would read its scene files.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The list's order gives each scene its index, so Menu is 0, Level 1 and End 2; End builds
        // no objects.
        Host.Scenes = new() { ("Menu", Menu), ("Level", Level), ("End", () => { }) };
    }

    static void Menu()
    {
        // The only object in the menu; its DemoScript has its scene field set to "Level".
        Spawn("Menu", 0, 0).AddComponent<DemoScript>().scene = "Level";
    }

    static void Level()
    {
        var player1 = Spawn("Player1", 0, 0);
        var player2 = Spawn("Player2", 4, 0);
        var shield1 = Spawn("Shield1", 0, 0);
        // Each shield gets its own renderer; Player hands it to that player's ShieldBreakGraphic.
        shield1.AddComponent<Renderer>().material.color = new Color(0, 0.5f, 1);
        var shield2 = Spawn("Shield2", 4, 0);
        shield2.AddComponent<Renderer>().material.color = new Color(0, 1, 0.5f);
        var gameOverMenu = Spawn("GameOverMenu", 0, 0);
        // Inactive at load, so Host does not wake its behaviours then; GameOver switches it on.
        gameOverMenu.SetActive(false);
        var actions = Spawn("UI", 0, 0).AddComponent<GameInterfaceActions>();
        // One GameInterfaceActions serves both players, so either player's CharacterDamage can
        // show the same menu.
        Host.Set(actions, "mGameOverMenu", gameOverMenu);
        Player(player1, "1", shield1, gameOverMenu, actions);
        Player(player2, "2", shield2, gameOverMenu, actions);

        var aim = Spawn("Aim", 0, 1);
        // Starts hidden, like the game-over menu.
        aim.SetActive(false);
        var animator = player1.AddComponent<Animator>();
        // The stub Animator calls this behaviour's OnStateExit on the frame after a bool turns
        // true.
        animator.behaviours.Add(new LaunchFinisher());
        var thrower = player1.AddComponent<Ability_Throw>();
        Host.Set(thrower, "otherPlayer", player2);
        Host.Set(thrower, "animator", animator);
        Host.Set(thrower, "aim", aim);
        Host.Set(thrower, "tossStrenght", 8f);

        // At 3 by 3, this pad already overlaps Player1's 1 by 1 box at the origin, since their
        // centres are 0 apart and the reach is 2 on each axis.
        Box(Spawn("PowerPad", 0, 0), 3, 3).gameObject.tag = "pwr_trigger";
        Spawn("Main Camera", 0, -20).AddComponent<Camera>().gameObject.AddComponent<CameraController>();
        Box(Spawn("Coin", 0, 3), 1, 1).gameObject.AddComponent<coin>();
        Box(Spawn("Spikes", -5, 0), 1, 1).gameObject.tag = "LethalOnTouch";

        var music = Spawn("Music", 0, 0).AddComponent<AudioSource>();
        music.volume = 0.8f;
        Host.Set(music.gameObject.AddComponent<VolumeScaler>(), "SoundType", SoundType.Music);
        Host.Set(music.gameObject.AddComponent<RandomSceneMusic>(), "MusicClips", new[] { new AudioClip { name = "Theme A" }, new AudioClip { name = "Theme B" } });
        Host.Set(music.gameObject.AddComponent<AudioPlayDelayed>(), "mDelay", 1f);

        // A 40-wide box starting 30 units behind the players on z.
        var firewall = Box(Spawn("Firewall", 0, -30), 40, 1).gameObject;
        firewall.AddComponent<Rigidbody>();
        Host.Set(firewall.AddComponent<FireWallMovement>(), "movementSpeed", 0.5f);
        firewall.AddComponent<Renderer>().material.color = new Color(1, 0.4f, 0);
        firewall.AddComponent<FirewallGraphics>();
        var intensifier = firewall.AddComponent<FirewallMusicIntensifier>();
        Host.Set(intensifier, "mBackgroundMusic", music);
        // The curve gives 2 at 0, 1.5 at 15 and 1 at 30, and stays flat outside those keys.
        Host.Set(intensifier, "mDistancePitchCurve", new AnimationCurve(new Keyframe(0, 2), new Keyframe(30, 1)));
        firewall.AddComponent<AudioSource>();
        Host.Set(firewall.AddComponent<VolumeScaler>(), "SoundType", SoundType.FX);

        var door = Spawn("Door", 8, 3).AddComponent<Door>();
        door.RelativePosition = true;
        door.OpenedPos = new Vector3(0, 3, 0);
        door.Speed = 0.05f;
        // Only Player2 counts for this plate, and the plate is wired to the door's Open and
        // Closed.
        Arrival("Plate", 4, 3, player2, door.Open, door.Closed);

        var checker = Spawn("VictoryChecker", 0, 0).AddComponent<VictoryChecker>();
        // Each portal records its player's arrival, then asks whether victory is reached; leaving
        // only clears that portal's flag.
        Arrival("PortalOrange", 0, 8, player1, () => { checker.TogglePortalOrange(true); checker.CheckVictory(); }, () => checker.TogglePortalOrange(false));
        Arrival("PortalGreen", 4, 8, player2, () => { checker.TogglePortalGreen(true); checker.CheckVictory(); }, () => checker.TogglePortalGreen(false));

        var beaconLight = Spawn("BeaconLight", -8, 8);
        beaconLight.AddComponent<Renderer>().material.color = new Color(1, 1, 0);
        var interval = Spawn("Beacon", -8, 8).AddComponent<ActivateInterval>();
        Host.Set(interval, "activationObject", beaconLight);
        Host.Set(interval, "activationDelay", 1f);
    }

    /// <summary>
    /// The number picks this player's axes and shield button, so "Horizontal_2=-1" on an input line
    /// steers Player2.
    /// </summary>
    static void Player(GameObject player, string number, GameObject shield, GameObject gameOverMenu, GameInterfaceActions actions)
    {
        player.tag = "Player";
        Box(player, 1, 1);
        player.AddComponent<Rigidbody>();
        var movement = player.AddComponent<Movement_Character>();
        Host.Set(movement, "mHorizontalAxis", "Horizontal_" + number);
        Host.Set(movement, "mVerticalAxis", "Vertical_" + number);
        var graphic = player.AddComponent<ShieldBreakGraphic>();
        Host.Set(graphic, "shieldRenderer", shield.GetComponent<Renderer>());
        var damage = player.AddComponent<CharacterDamage>();
        Host.Set(damage, "gameOverMenu", gameOverMenu);
        Host.Set(damage, "shieldRoot", shield);
        Host.Set(damage, "gameUiInterfaceActionObject", actions);
        Host.Set(damage, "shieldBreakScript", graphic);
        Host.Set(damage, "shieldButton", "RB_" + number);
    }

    /// <summary>
    /// Wraps each action in a UnityEvent, because the trigger's fields hold events rather than bare
    /// actions.
    /// </summary>
    static void Arrival(string name, float x, float z, GameObject bug, UnityAction activate, UnityAction deactivate)
    {
        var trigger = Box(Spawn(name, x, z), 1, 1).gameObject.AddComponent<ArrivedTrigger>();
        var activateEvent = new UnityEvent();
        activateEvent.AddListener(activate);
        var deactivateEvent = new UnityEvent();
        deactivateEvent.AddListener(deactivate);
        Host.Set(trigger, "activateEvent", activateEvent);
        Host.Set(trigger, "deactivateEvent", deactivateEvent);
        Host.Set(trigger, "correctBug", bug);
    }

    /// <summary>
    /// Every object starts on the ground at y = 0, where the stub's physics stops falling bodies.
    /// </summary>
    static GameObject Spawn(string name, float x, float z)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, 0, z);
        return gameObject;
    }

    /// <summary>
    /// Boxes are 1 high; Host counts two boxes as touching when their centres are closer than half
    /// their summed sizes on every axis.
    /// </summary>
    static Collider Box(GameObject gameObject, float width, float depth)
    {
        var collider = gameObject.AddComponent<Collider>();
        collider.size = new Vector3(width, 1, depth);
        return collider;
    }
}
