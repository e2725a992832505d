/*
 * Plays each job of the game through Play's command helpers and checks the printed lines and the
 * live scene objects after each step. Each test begins with New, which starts the game afresh
 * through Game.Start, or Open, which also goes through the menu, level selection and briefing into
 * a level. Lines such as "scene: ...", "sound: ...", "ad: ..." and "animator ...: ..." are the
 * visible effects, while Find and Get read objects by name or by type. Waits advance game time, so
 * timings in the asserts count from the last command.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using static Play;

/// <summary>One test a job, played from the main menu.</summary>
public class JobTests
{
    /// <summary>
    /// A level button counts as locked when its first child is active.
    /// </summary>
    static bool Locked(int level) => Find("Level" + level).transform.GetChild(0).gameObject.activeSelf;

    /// <summary>
    /// A footprint counts as lit only when every SpriteRenderer under it shows the sprite named
    /// lit-foot; one with no renderers counts as lit, since All is true on an empty set.
    /// </summary>
    static bool Lit(int prints) => Get<FootPrintController>().footprints[prints].GetComponentsInChildren<SpriteRenderer>().All(r => r.sprite.name == "lit-foot");

    [Fact]
    public void MainMenuSetsUpTheAdsScalesInAndOpensItsPages()
    {
        // The ad networks are set up during Game.Start, so their lines are in New's output rather
        // than in a later Run.
        var start = New();
        foreach (var network in new[] { "AdMob init", "AppLovin init", "Unity Ads init", "Chartboost init" }) Assert.Contains("ad: " + network, start);
        var panel = Find("Panel").transform;
        Run("wait 0.7");
        // After 0.7 s the panel is still part way through scaling in; after 1.6 s in all it must
        // have reached full scale, compared to 3 decimal places.
        Assert.InRange(panel.localScale.x, 0.05f, 0.6f);
        Run("wait 0.9");
        Assert.Equal(1, panel.localScale.x, 3);
        Assert.Contains("url: market://details?id=" + Application.identifier, Run("click RateUs"));
        // Trim drops the line ending, so More Apps must print the click sound and nothing else.
        Assert.Equal("sound: click", Run("click MoreApps").Trim());
        Assert.Contains("quit", Run("click Exit", "click Yes"));
        Assert.Contains("scene: LevelSelection", Run("click Play"));
    }

    [Fact]
    public void LevelSelectionOpensUnlockedLevelsOnly()
    {
        New();
        Run("click Play", "wait 0.1");
        Assert.False(Locked(1));
        // With no progress saved, only the first level is open.
        Assert.True(Locked(2));
        // Clicking a locked level plays the click sound but loads no scene.
        Assert.Equal("sound: click", Run("click Level2").Trim());
        Assert.Contains("scene: LoadingScene", Run("click Level1"));
        // The selected level is saved 0-based: Level1 gives 0, and Level3 below gives 2.
        Assert.Equal(0, PlayerPrefs.GetInt("selectedLevel", -1));
        // Saving levels as 3 opens buttons 1 to 3 and leaves 4 locked.
        New(3);
        Run("click Play");
        Assert.False(Locked(3));
        Assert.True(Locked(4));
        Assert.Contains("scene: LoadingScene", Run("click Level3"));
        Assert.Equal(2, LevelManager.levelNo);
    }

    [Fact]
    public void LoadingTypesTheBriefingThenOpensTheLevel()
    {
        New(5);
        Run("click Play", "click Level3", "wait 0.1");
        // The briefing is typed out over time: after 0.1 s only the first word shows and OK is
        // absent; after another 0.5 s the whole sentence shows and OK appears.
        Assert.Equal("Steal", Find("Briefing").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Null(Find("OK"));
        Run("wait 0.5");
        Assert.Equal("Steal the axe.", Find("Briefing").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.NotNull(Find("OK"));
        Assert.Contains("scene: Level", Run("click OK"));
    }

    [Fact]
    public void LevelSetUpPutsTheSelectedLevelInPlace()
    {
        // Index 3 is the fourth level, so its spots, spawn and pickables carry the suffix 3 and
        // its neighbour patrols Waypoint6 and Waypoint7.
        Open(3);
        var manager = Get<LevelManager>();
        var neighbour = Get<ScaryNeighbor>();
        Assert.True(manager.target.transform.position == Find("TargetSpot3").transform.position);
        Assert.True(manager.player.transform.position == Find("Spawn3").transform.position);
        Assert.True(neighbour.transform.position == Find("NeighbourSpot3").transform.position);
        Assert.Equal(new[] { Find("Waypoint6").transform, Find("Waypoint7").transform }, neighbour.waypoints);
        // The level's pickables are moved under Items, while another level's set is no longer in
        // the scene.
        Assert.Equal(Find("Items").transform, Find("Pickables3").transform.parent);
        Assert.Null(Find("Pickables2"));
        Assert.NotNull(Find("FootGuide"));
    }

    [Fact]
    public void PromptsFollowWhatThePlayerLooksAt()
    {
        Open(0);
        var ui = Get<UIManager>();
        Run("goto Matches");
        // On level 0 the matches are not offered at first; the wood is.
        Assert.False(ui.pickButton.gameObject.activeSelf);
        Run("goto Spawn0", "goto Wood");
        Assert.True(ui.pickButton.gameObject.activeSelf);
        Run("goto Spawn0");
        Assert.False(ui.pickButton.gameObject.activeSelf);
        Run("goto Door0");
        Assert.True(ui.doorButton.gameObject.activeSelf);
        Run("goto Spawn0");
        Assert.False(ui.doorButton.gameObject.activeSelf);
        Run("goto Wood");
        // The door handler is called directly with false, and the Pick button must still pick the
        // wood in view afterwards.
        ui.Door_function_Handler(Find("Door0").GetComponent<DoorState>().PerformDoorAction, false);
        Run("click Pick");
        Assert.True(Find("Wood").GetComponent<Item>().picked);
    }

    [Fact]
    public void DoorsOpenAndCloseButNotWhileMoving()
    {
        Open(0);
        var door = Find("Door0").GetComponent<DoorState>();
        // The clip's speed shows the direction of the door: 1 opens it and -1 closes it.
        var clip = Find("Hinge").GetComponent<Animation>()["DoorOpen"];
        Assert.Contains("sound: door", Run("goto Door0", "click OpenDoor"));
        Assert.True(door.openorclose && clip.speed == 1);
        // A second click while the door is still moving plays no sound and leaves its state as it
        // is.
        Assert.DoesNotContain("sound", Run("click OpenDoor"));
        Assert.True(door.openorclose);
        Run("wait 1.1");
        Assert.Contains("sound: door", Run("click OpenDoor"));
        Assert.True(!door.openorclose && clip.speed == -1);
    }

    [Fact]
    public void PickingLiftsTheItemThenHidesAndCompletesIt()
    {
        Open(0);
        var matches = Find("Matches").GetComponent<Item>();
        Run("goto Wood", "click Pick", "wait 0.6");
        // Half way through, the wood model has been lifted to a local height of 1.2.
        Assert.Equal(1.2f, Find("WoodModel").transform.localPosition.y, 3);
        Assert.False(matches.taskAssigned);
        Run("wait 0.3");
        // After 0.9 s in all, the wood is removed and the next item, the matches, gets its task.
        Assert.Null(Find("Wood"));
        Assert.True(matches.taskAssigned);
    }

    [Fact]
    public void CampFireEndsWithTheNeighbourAtTheFire()
    {
        Open(0);
        var help = Get<UIManager>().missionHelper;
        Run("goto Wood", "click Pick", "wait 1");
        Assert.Equal("Now the matches.", help.text);
        // Each pick moves the guide on: Guide0 goes and Guide1 appears.
        Assert.True(Find("Guide0") == null && Find("Guide1") != null);
        Run("goto Matches", "click Pick", "wait 1");
        // The extinguisher is picked, then looked at again from the spawn, and by then it must not
        // be offered.
        var last = Run("goto Extinguisher", "click Pick", "goto Spawn0", "goto Extinguisher");
        Assert.False(Get<UIManager>().pickButton.gameObject.activeSelf);
        foreach (var line in new[] { "effect played: Spray", "sound: extinguisher", "effect stopped: Fire" }) Assert.Contains(line, last);
        Assert.Equal("Watch the neighbour.", help.text);
        // Ten seconds later the neighbour is sent to the fire, and the reaction camera replaces
        // the neighbour camera.
        Assert.Contains("animator Neighbour: DoTask = True", Run("wait 10"));
        Assert.True(Find("ReactionCamera") != null && Find("NeighbourCamera") == null);
        Assert.Equal("Mission complete!", Get<UIManager>().gameoverMessage.text);
    }

    [Fact]
    public void SnoringEndsWhenTheLastItemWakesTheNeighbour()
    {
        Open(1);
        Run("goto Pillow", "click Pick", "wait 1");
        Assert.NotNull(Find("PanGlow"));
        Run("goto Pan", "click Pick", "wait 1");
        // A glow marks the next item to pick and goes when that item is taken.
        Assert.True(Find("PanGlow") == null && Find("PotGlow") != null);
        var last = Run("goto Pot", "click Pick", "wait 1");
        Assert.Contains("sound stopped: SleepingNeighbour", last);
        Assert.Contains("animator SleepingNeighbour: WakeUP = True", last);
        // Waking the neighbour does not end the level at once; the game over message comes within
        // the next 2 s.
        Assert.Null(Find("GameOverDialog"));
        Run("wait 2");
        Assert.Equal("Mission complete!", Get<UIManager>().gameoverMessage.text);
    }

    [Fact]
    public void StealAxeShowsEachItemInItsTurn()
    {
        Open(2);
        // The axe appears only once the key has been picked.
        Assert.Null(Find("Axe"));
        Run("goto Key", "click Pick", "wait 1");
        Assert.NotNull(Find("Axe"));
        Assert.Contains("sound: complete", Run("goto Axe", "click Pick", "wait 1"));
        Assert.NotNull(Find("Next"));
    }

    [Fact]
    public void TheNeighbourCatchesAPlayerInFront()
    {
        Open(2);
        var caught = Run("goto Neighbour", "wait 0.6");
        Assert.Contains("animator Neighbour: Catch = True", caught);
        Assert.Contains("sound: failed", caught);
        Assert.False(Get<FirstPersonController>().enabled);
        var camera = Find("Camera").transform;
        // The camera must face the neighbour to within about 8 degrees, as acos(0.99) is about
        // 8.1.
        Assert.True(Vector3.Dot(camera.forward, (Find("Neighbour").transform.position - camera.position).normalized) > 0.99f);
        Assert.True(Find("BloodScreen") != null && Find("Controls") == null);
        Run("wait 2.5");
        Assert.True(Find("BloodScreen") == null && Find("GameOverDialog") != null);
        Assert.Null(Find("Next"));
        // The dialog after a catch has no Next button and shows the caught picture.
        Assert.Equal("caught", Find("Picture").GetComponent<UnityEngine.UI.Image>().sprite.name);

        // On level 0 the neighbour also catches the player, who again loses the controls.
        Open(0);
        Run("goto Neighbour");
        Assert.True(Find("NeighbourCamera") == null && Find("Controls") == null);
    }

    [Fact]
    public void LevelUiPausesResumesAndMovesOn()
    {
        // Saving levels as 3 while on the third level lets the test check that Next raises
        // progress to 4.
        Open(2, levels: 3);
        var pause = Run("click Pause");
        // Pausing shows a Unity Ads video and freezes time until Resume.
        Assert.Contains("ad: Unity Ads video shown", pause);
        Assert.True(Find("PauseDialog") != null && Find("Controls") == null && Time.timeScale == 0);
        Run("click Resume");
        Assert.True(Find("PauseDialog") == null && Find("Controls") != null && Time.timeScale == 1);
        Run("goto Key", "click Pick", "wait 1", "goto Axe", "click Pick", "wait 1");
        Assert.Contains("scene: LevelSelection", Run("click Next"));
        Assert.Equal(4, PlayerPrefs.GetInt("levels"));
        Open(2);
        Assert.Contains("scene: LoadingScene", Run("click Pause", "click Restart"));
        // Restart goes back through the loading scene, where 1.2 s of typing must pass before OK
        // can reopen the level.
        Assert.Contains("scene: Level", Run("wait 1.2", "click OK"));
        Assert.Contains("scene: MainMenu", Run("click Pause", "click MainMenu"));
    }

    [Fact]
    public void NoInternetFreezesTheGameUntilOnline()
    {
        New();
        Run("offline", "wait 0.1");
        Assert.True(Find("NoInternetDialog") != null && Time.timeScale == 0);
        Run("online", "wait 0.1");
        Assert.True(Find("NoInternetDialog") == null && Time.timeScale == 1);
        Assert.Contains("scene: MainMenu", Run("click Play", "click Back", "wait 0.1"));
        // After going back to the main menu exactly one NoInternetConnection object is active.
        Assert.Single(Engine.Active(), g => g.GetComponent<NoInternetConnection>() != null);
        Assert.Contains("quit", Run("offline", "wait 0.1", "click Quit"));
    }

    [Fact]
    public void FootprintsLightUpInTurn()
    {
        Open(0);
        Assert.True(Lit(0) && !Lit(1));
        // The checks at 0, 1 and 3 s expect the lit print to move on by one each second and, after
        // print 2, to come back to print 0.
        Run("wait 1");
        Assert.True(!Lit(0) && Lit(1));
        Run("wait 2");
        Assert.True(Lit(0) && !Lit(2));
    }

    [Fact]
    public void ObjectsSpin()
    {
        Open(0);
        var fan = Find("Fan").transform;
        var before = fan.forward;
        Run("wait 1");
        // After one second the fan's forward is about square to where it started, a quarter turn
        // either way, as the dot product lies within 0.05 of zero.
        Assert.InRange(Vector3.Dot(before, fan.forward), -0.05f, 0.05f);
    }
}
