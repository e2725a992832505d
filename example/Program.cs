// The example: does the engine's part for the scripts of src/. It builds the scenes as the editor
// would, runs frames of 0.02 s and takes the player's commands on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Drives the scripts without an editor: Start registers one builder per scene and loads the menu,
/// and each input line becomes a command that advances the engine by whole frames.
/// </summary>
public static class Game
{
    /// <summary>
    /// Length of every step in seconds; both Walk and the wait command count time in these frames.
    /// </summary>
    public const float Frame = 0.02f;
    const float WalkSpeed = 5;
    static bool quit;

    // The environment prefab, made outside any scene.
    static GameObject environment;

    static void Main()
    {
        // Subscribed once here rather than in Start, so calling Start again adds no second
        // handler; Application.Quit then ends the read loop after the current command.
        Application.quitting += () => quit = true;
        Start();
        // Stops on quit or at end of input, where ReadLine gives null.
        for (string line; !quit && (line = Console.ReadLine()) != null;) Do(line);
    }

    /// <summary>A new start of the game, on the main menu, with the device online.</summary>
    public static void Start()
    {
        Engine.Reset();
        // Engine.Reset destroys only objects in the scene list. The environment is made while no
        // scene is being built, so it never enters that list, survives every Reset and, thanks to
        // ??=, is built just once.
        environment ??= Environment();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The indices fix the build order that scripts load by number; the names serve loads by
        // name.
        SceneManager.AddToBuild(0, "MainMenu", MainMenu);
        SceneManager.AddToBuild(1, "LevelSelection", LevelSelect);
        SceneManager.AddToBuild(2, "Level", Level);
        SceneManager.AddToBuild(3, "LoadingScene", Loading);
        // LoadScene only marks the scene as next. The first Step builds it at the end of the frame
        // and runs Awake, and the second runs Start and the first Update of the menu's behaviours.
        SceneManager.LoadScene(0);
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    /// <summary>Carries out one typed command.</summary>
    public static void Do(string line)
    {
        // Splits at the first space only, so a name with spaces stays whole in arg; a blank line
        // yields the empty command.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "show":
                // Active lists children as well, so only roots are walked here and Show recurses,
                // printing each object once.
                foreach (var g in Engine.Active().Where(g => g.transform.parent == null)) Show(g.transform, "");
                break;
            case "click":
                Engine.Step(Frame);
                // Find sees only active objects and yields null for an unknown name, so a missing
                // or buttonless object makes the click do nothing.
                GameObject.Find(arg)?.GetComponent<Button>()?.onClick.Invoke();
                // Scene loads happen at the end of a frame, so this frame carries out any load the
                // click asked for.
                Engine.Step(Frame);
                break;
            case "wait":
                // Steps whole frames until less than 1e-4 s remains, and the tolerance absorbs
                // float rounding: wait 0.04 gives 2 frames, and wait 0.05 gives 3 (0.05, 0.03 and
                // 0.01 left). float.Parse throws on text it cannot read.
                for (float t = float.Parse(arg, CultureInfo.InvariantCulture); t > 1e-4f; t -= Frame) Engine.Step(Frame);
                break;
            case "goto":
                Walk(arg);
                break;
            case "offline":
            case "online":
                // Only sets the static value that scripts read; no frame is stepped.
                Application.internetReachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: show, click NAME, wait SECONDS, goto NAME, offline, online");
                break;
        }
    }

    // Walks up to 1 unit in front of the object, facing it, while the controller is enabled.
    static void Walk(string name)
    {
        var fc = UnityEngine.Object.FindObjectOfType<FirstPersonController>();
        var target = GameObject.Find(name)?.transform;
        // The loop also ends when the controller is disabled or time is paused. With timeScale 0
        // each step would move nothing, and the walk would never finish.
        while (target != null && fc != null && fc.enabled && Time.timeScale > 0)
        {
            var player = fc.transform;
            // Distances and directions here ignore height.
            var way = Flat(target.position - player.position);
            // Moves at most WalkSpeed × Frame × timeScale, which is 0.1 units at normal speed, and
            // never closer than 1 unit. From 10.5 units away this takes 95 moving frames, then one
            // more frame that only turns before the break.
            if (way.magnitude > 1.01f) player.position += way.normalized * Math.Min(WalkSpeed * Frame * Time.timeScale, way.magnitude - 1);
            // Turns the body toward the target after the move, on the horizontal plane only.
            player.rotation = Quaternion.LookRotation(Flat(target.position - player.position));
            // Only the camera tilts toward the target's full position, height included.
            fc.m_Camera.transform.LookAt(target.position);
            Engine.Step(Frame);
            // Tested on the distance measured before the move, so the walk ends only after a frame
            // that starts already within range.
            if (way.magnitude <= 1.01f) break;
        }
    }

    static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

    static void Show(Transform t, string indent)
    {
        var g = t.gameObject;
        // Inactive objects and everything under them are left out.
        if (!g.activeSelf) return;
        var line = indent + g.name + " " + t.position;
        // Facing and scale are printed only when they differ from the defaults.
        if (t.forward != Vector3.forward) line += " facing " + t.forward;
        if (t.localScale != Vector3.one) line += " scale " + t.localScale;
        var text = g.GetComponent<TextMeshProUGUI>();
        if (text != null) line += " \"" + text.text + "\"";
        // A UI Image is preferred, and a SpriteRenderer is the fallback.
        var sprite = g.GetComponent<Image>()?.sprite ?? g.GetComponent<SpriteRenderer>()?.sprite;
        if (sprite != null) line += " [" + sprite.name + "]";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }

    /// <summary>
    /// Builds an object whose x and z are relative to its parent, with y always 0. Made while a
    /// scene is built, it joins that scene; otherwise it stays outside every scene. localPosition
    /// is set after the parent because setting the parent keeps the world position.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, bool active = true, bool ui = false)
    {
        // UI objects get a RectTransform so that the cast in Ui holds.
        var g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, 0, z);
        g.SetActive(active);
        return g;
    }

    static RectTransform Ui(string name, Transform parent, bool active = true) => (RectTransform)Obj(name, parent, active: active, ui: true).transform;

    static Button Button(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        var button = Ui(name, parent, active).gameObject.AddComponent<Button>();
        // A null action leaves the button with no listener, as for OpenDoor and Pick.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static TextMeshProUGUI Text(string name, Transform parent) => Ui(name, parent).gameObject.AddComponent<TextMeshProUGUI>();
    /// <summary>
    /// Clips last 0.3 s unless a length is given.
    /// </summary>
    static AudioClip Clip(string name, float length = 0.3f) => new AudioClip { name = name, length = length };
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Builder for build index 0, run while that scene loads.
    /// </summary>
    static void MainMenu()
    {
        var g = Obj("Menu");
        g.AddComponent<AudioSource>();
        var menu = g.AddComponent<MainMenuScene>();
        menu.click = Clip("click");
        menu.rectTransform = Ui("Panel", g.transform);
        menu.rectTransform.localScale = Vector3.zero;
        Button("Play", menu.rectTransform, menu.Playbutton);
        Button("RateUs", menu.rectTransform, menu.Button_Rateus);
        Button("MoreApps", menu.rectTransform, menu.MoreAppsLink);
        // The exit dialog starts hidden; only the Exit button shows it, and its Yes button calls
        // the menu's Onyesclick.
        var exit = Ui("ExitDialog", g.transform, false);
        Button("Exit", menu.rectTransform, () => exit.gameObject.SetActive(true));
        Button("Yes", exit, menu.Onyesclick);
        // A root of its own, not placed under the menu.
        var net = Obj("Internet").AddComponent<NoInternetConnection>();
        net.nointernetDialog = Ui("NoInternetDialog", net.transform, false);
        Button("Quit", net.nointernetDialog, net.Quit_button_click);
    }

    static void LevelSelect()
    {
        var g = Obj("Levels");
        g.AddComponent<AudioSource>();
        var select = g.AddComponent<LevelSelection>();
        select.click = Clip("click");
        select.levels = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            // A for loop shares one variable across iterations, so each lambda captures its own
            // copy. Without the copy, every button would load index 5.
            int level = i;
            select.levels[i] = Button("Level" + (i + 1), g.transform, () => select.Load_selected(level)).transform;
            Ui("Lock", select.levels[i]).gameObject.AddComponent<Image>().sprite = Art("lock");
        }
        Button("Back", g.transform, select.Load_back_button);
    }

    static void Loading()
    {
        var loading = Obj("Loading").AddComponent<LoadingOperation>();
        loading.messages = new[] { "Put out the campfire.", "Do not wake the neighbour.", "Steal the axe.", "Gloves first, then the axe.", "The axe is in the crate." };
        loading.textmeshproUI = Text("Briefing", loading.transform);
        loading.ok_button = Button("OK", loading.transform, loading.Button_OK, false);
    }

    // Each level stands 100 units east of the one before: the player's spot, the target's, the
    // neighbour's spot and waypoints, a door and the pickable group.
    static void Level()
    {
        // Read while the scene is built, so levelNo must already be set when the Level scene
        // loads.
        int level = LevelManager.levelNo;
        var ui = LevelUi();
        var player = Obj("Player");
        player.AddComponent<CharacterController>();
        var fc = player.AddComponent<FirstPersonController>();
        fc.m_Camera = Obj("Camera", player.transform).AddComponent<Camera>();
        fc.m_Camera.gameObject.AddComponent<Interactions>();
        // Level 0 plays CampFire, level 1 plays SnoringMission, and any other number plays
        // StealAXE.
        Mission mission = level == 0 ? player.AddComponent<CampFire>() : level == 1 ? player.AddComponent<SnoringMission>() : player.AddComponent<StealAXE>();

        var enemy = Obj("Neighbour");
        // Turned 180° about y, so it faces −z, the direction from the neighbour spots at z = 20
        // toward the spawns at z = 0.
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        enemy.AddComponent<NavMeshAgent>();
        // The stub Animator reports this value as the length of the playing state.
        enemy.AddComponent<Animator>().stateLength = 2;
        var neighbour = enemy.AddComponent<ScaryNeighbor>();
        neighbour.waypoints = new List<Transform> { null, null };
        neighbour.missionType = mission;
        neighbour.bloodScreen = Ui("BloodScreen", ui.transform, false).gameObject;

        var manager = Obj("LevelManager").AddComponent<LevelManager>();
        manager.player = player;
        manager.enemy = enemy;
        manager.target = Obj("Target");
        manager.parentObj = Obj("Items");
        manager.playerPos = new GameObject[5];
        manager.targetPos = new Transform[5];
        manager.enemyPos = new Transform[5];
        manager.waypoints = new Transform[10];
        manager.pickAbleObj = new GameObject[5];
        // For level 2, x = 200 gives the spawn at (200, 0, 0), the target spot at (200, 0, 10),
        // the neighbour spot and Waypoint4 at (200, 0, 20), Waypoint5 at (205, 0, 20) and Door2 at
        // (197, 0, 3).
        for (int i = 0; i < 5; i++)
        {
            float x = 100 * i;
            manager.playerPos[i] = Obj("Spawn" + i, null, x);
            manager.targetPos[i] = Obj("TargetSpot" + i, null, x, 10).transform;
            manager.enemyPos[i] = Obj("NeighbourSpot" + i, null, x, 20).transform;
            manager.waypoints[2 * i] = Obj("Waypoint" + 2 * i, null, x, 20).transform;
            manager.waypoints[2 * i + 1] = Obj("Waypoint" + (2 * i + 1), null, x + 5, 20).transform;
            // Built inactive, so its items stay hidden until the group is activated.
            manager.pickAbleObj[i] = Obj("Pickables" + i, null, x, 0, false);
            Door("Door" + i, x - 3, 3);
        }
        // Items below are placed relative to these groups, so their x and z are offsets from the
        // level's own x.
        var groups = manager.pickAbleObj.Select(p => p.transform).ToArray();

        var wood = Item<Simpleitem>("Wood", groups[0], -6, 2);
        var matches = Item<Simpleitem>("Matches", groups[0], 6, 2);
        var extinguisher = Item<AnimatedItem>("Extinguisher", groups[0], -6, 6);
        extinguisher.firsteffect = Obj("Spray", extinguisher.transform).AddComponent<ParticleSystem>();
        // The fire hangs off the level 0 group rather than the extinguisher, at (1, 0, 17) next to
        // FireSpot.
        extinguisher.endEffect = Obj("Fire", groups[0], 1, 17).AddComponent<ParticleSystem>();
        extinguisher.fireextingui = Clip("extinguisher", 2);
        extinguisher.neighborInteractablePos = Obj("FireSpot", groups[0], 1, 18).transform;
        // Only the first guide starts active.
        var guiders = new[] { Obj("Guide0", groups[0], -6, 1), Obj("Guide1", groups[0], 6, 1, false), Obj("Guide2", groups[0], -6, 5, false) };
        var reactionCamera = Obj("ReactionCamera", groups[0], 0, 15, false).AddComponent<Camera>();
        var neighbourCamera = Obj("NeighbourCamera", groups[0], 0, 19).AddComponent<Camera>();

        var pillow = Item<Simpleitem>("Pillow", groups[1], -6, 2);
        var pan = Item<DropedItem>("Pan", groups[1], 6, 2);
        var pot = Item<DropedItem>("Pot", groups[1], -6, 6);
        var sleeper = Obj("SleepingNeighbour", groups[1], 0, 12);
        sleeper.AddComponent<Animator>().stateLength = 2;
        sleeper.AddComponent<AudioSource>();
        sleeper.AddComponent<SleepingNeighbor>();
        var guide = Obj("Guide", groups[1], -6, 1);

        var key = Item<Simpleitem>("Key", groups[2], -6, 2);
        // The key and axe belong to level 2; the axe starts inactive.
        var axe = Item<Simpleitem>("Axe", groups[2], 6, 6, false);

        // Levels 3 and 4 list their own items in a MissionBrief on their group; level 4's list
        // ends with the crate.
        groups[3].gameObject.AddComponent<MissionBrief>().itemspermission = new Item[]
        {
            Item<Simpleitem>("Gloves", groups[3], -6, 2), Item<Simpleitem>("Key3", groups[3], 6, 2, false), Item<Simpleitem>("Axe3", groups[3], 6, 6, false)
        };
        var crate = Item<DropedItem>("Crate", groups[4], 6, 6, false);
        // The crate's axe starts hidden and sits 2 units above the crate.
        crate.axe = Obj("Axe4", crate.transform, 0, 0, false);
        crate.axe.transform.localPosition = new Vector3(0, 2, 0);
        groups[4].gameObject.AddComponent<MissionBrief>().itemspermission = new Item[] { Item<Simpleitem>("Key4", groups[4], -6, 2), crate };

        // Fills in the mission chosen above. The items of the other groups are still built but are
        // not wired to any mission here.
        if (mission is CampFire campFire)
        {
            campFire.totalTasks = 3;
            campFire.itemsToPick = new Item[] { wood, matches, extinguisher };
            campFire.helps = new[] { "Find some wood.", "Now the matches.", "Take the extinguisher.", "Watch the neighbour." };
            campFire.guiders = guiders.Select(g => g.transform).ToArray();
            campFire.animationCamera = reactionCamera.transform;
            campFire.neighborCamera = neighbourCamera.transform;
        }
        else if (mission is SnoringMission snoring)
        {
            snoring.totalTasks = 3;
            snoring.itemsToPick = new Item[] { pillow, pan, pot };
            snoring.helps = new[] { "Take the pillow.", "Drop the pan.", "Drop the pot." };
            snoring.guider = guide.transform;
        }
        else
        {
            // The cast holds, since only these three mission types can have been added.
            var steal = (StealAXE)mission;
            // Levels 2, 3 and 4 all receive level 2's key and axe here.
            steal.totalTasks = 2;
            steal.itemsToPick = new Item[] { key, axe };
            steal.helps = new[] { "Steal the axe." };
        }

        var activation = Obj("Activation").AddComponent<Activation>();
        // This is the prefab made in Start, outside the scene.
        activation.environmentPrefab = environment;
    }

    /// <summary>
    /// Makes a pickable item with the PickAble tag, a collider, a sound source, and the item script
    /// with its tick sound. The stub collider is a sphere of radius 0.5, which is what lets
    /// raycasts reach the item.
    /// </summary>
    static T Item<T>(string name, Transform group, float x, float z, bool active = true) where T : Item, new()
    {
        var g = Obj(name, group, x, z, active);
        g.tag = "PickAble";
        g.AddComponent<Collider>();
        g.AddComponent<AudioSource>();
        var item = g.AddComponent<T>();
        item.tickSound = Clip("tick");
        // Animated and dropped items show their model only once picked.
        item.itemToMove = Obj(name + "Model", g.transform, 0, 0, item is Simpleitem);
        if (item is DropedItem dropped)
        {
            // A dropped item's model waits 1 unit above the item, with a glow that starts hidden.
            item.itemToMove.transform.localPosition = new Vector3(0, 1, 0);
            dropped.effect = Obj(name + "Glow", g.transform, 0, 0, false);
        }
        return item;
    }

    static void Door(string name, float x, float z)
    {
        var g = Obj(name, null, x, z);
        g.tag = "Door";
        // A thin 1.5 × 2 × 0.2 box, so rays hit it like a door panel.
        g.AddComponent<Collider>().size = new Vector3(1.5f, 2, 0.2f);
        g.AddComponent<AudioSource>();
        var door = g.AddComponent<DoorState>();
        door.animationName = "DoorOpen";
        door.doorSound = Clip("door");
        // The indexer creates the DoorOpen state, which is then set to last 1 s.
        Obj("Hinge", g.transform).AddComponent<Animation>()["DoorOpen"].length = 1;
    }

    static UIManager LevelUi()
    {
        var g = Obj("UI", ui: true);
        g.AddComponent<AudioSource>();
        var ui = g.AddComponent<UIManager>();
        ui.buttonClick = Clip("click");
        ui.missionFailed = Clip("failed");
        ui.missionComplete = Clip("complete");
        ui.gameoverImage = Art("caught");
        ui.gameOvermessage = new GameOverMessageProperties { Message = "The neighbour caught you!" };
        ui.gameCompletemessage = new GameOverMessageProperties { Message = "Mission complete!" };
        ui.gameControls = Ui("Controls", g.transform).gameObject.AddComponent<Canvas>();
        var controls = ui.gameControls.transform;
        ui.missionHelper = Text("Help", controls);
        // The OpenDoor and Pick buttons start hidden and carry no listener of their own.
        ui.doorButton = Button("OpenDoor", controls, null, false);
        ui.pickButton = Button("Pick", controls, null, false);
        Button("Pause", controls, ui.PauseDialogButton);
        // The pause and game over dialogs start hidden, and both offer Restart and MainMenu
        // buttons wired to the same UIManager methods.
        ui.gamePauseDialog = Ui("PauseDialog", g.transform, false);
        Button("Resume", ui.gamePauseDialog, ui.Resume_button_click);
        Button("Restart", ui.gamePauseDialog, ui.RestartButton);
        Button("MainMenu", ui.gamePauseDialog, ui.MainMenuButton);
        ui.gameOverDialog = Ui("GameOverDialog", g.transform, false);
        ui.gameoverMessage = Text("Message", ui.gameOverDialog);
        ui.gameOverDialogImage = Ui("Picture", ui.gameOverDialog);
        ui.gameOverDialogImage.gameObject.AddComponent<Image>().sprite = Art("complete");
        ui.nextButton = Button("Next", ui.gameOverDialog, ui.NextButton);
        Button("Restart", ui.gameOverDialog, ui.RestartButton);
        Button("MainMenu", ui.gameOverDialog, ui.MainMenuButton);
        return ui;
    }

    // The footprint guide and a spinning fan.
    static GameObject Environment()
    {
        // Made while no scene is being built, so this object and everything below it stay a prefab
        // that frames never step.
        var env = new GameObject("Environment");
        var guide = Obj("FootGuide", env.transform, 0, 4).AddComponent<FootPrintController>();
        guide.delay = 1;
        guide.footprints = new FootPrints[3];
        for (int i = 0; i < 3; i++)
        {
            var prints = guide.footprints[i] = Obj("Prints" + i, guide.transform, 0, i).AddComponent<FootPrints>();
            prints.activeFoot = Art("lit-foot");
            prints.orginalFoot = Art("foot");
            // Two prints per row, 0.3 apart along x, each showing the unlit foot sprite.
            for (int k = 0; k < 2; k++) Obj("Print", prints.transform, k * 0.3f).AddComponent<SpriteRenderer>().sprite = prints.orginalFoot;
        }
        Obj("Fan", env.transform, 3, 10).AddComponent<ObjectRotater>().axis = new Vector3(0, 45, 0);
        return env;
    }
}
