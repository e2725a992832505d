/*
 * Checks the single rules that the jobs depend on: the neighbour's patrol timing, items not
 * offered twice, the changes from level index 3 and 4, the cap on saved progress and the time
 * scale after going back online. Each test opens a level through Play.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void TheNeighbourStandsAtEachWaypointThenWalksBackAndForth()
    {
        Open(2);
        var neighbour = Get<ScaryNeighbor>();
        // At 5 s the neighbour stands exactly at x 200 by Waypoint5; by 10 s it has moved on; by
        // 40 s it is at Waypoint4; and by 56 s it is back at Waypoint5.
        Run("wait 5");
        Assert.Equal(Find("Waypoint5").transform, neighbour.currentWaypoint);
        Assert.Equal(200, neighbour.transform.position.x);
        Run("wait 5");
        Assert.True(neighbour.transform.position.x > 200);
        Run("wait 30");
        Assert.Equal(Find("Waypoint4").transform, neighbour.currentWaypoint);
        Run("wait 16");
        Assert.Equal(Find("Waypoint5").transform, neighbour.currentWaypoint);
    }

    [Fact]
    public void APickedDroppedItemIsNotOfferedAgain()
    {
        Open(1);
        Run("goto Pillow", "click Pick", "wait 1", "goto Pan", "click Pick", "wait 1", "goto Spawn1", "goto Pan");
        Assert.False(Get<UIManager>().pickButton.gameObject.activeSelf);
        // After two of the three picks only one task is left to count.
        Assert.Equal(1, Get<SnoringMission>().totalTasks);
    }

    [Fact]
    public void FromLevelIndexThreeTheItemsComeFromTheMissionBrief()
    {
        Open(3);
        Assert.Null(Find("Key3"));
        Run("goto Gloves", "click Pick", "wait 1");
        Assert.NotNull(Find("Key3"));
        Assert.Equal(2, Get<StealAXE>().totalTasks);
    }

    [Fact]
    public void OnLevelIndexFourTheDroppedItemMovesTheAxe()
    {
        // On level index 4 the dropped crate is removed, the axe is set at local zero and the
        // level ends.
        Open(4);
        Run("goto Key4", "click Pick", "wait 1", "goto Crate", "click Pick", "wait 1");
        Assert.True(Find("Axe4").transform.localPosition == Vector3.zero);
        Assert.Null(Find("CrateModel"));
        Assert.NotNull(Find("GameOverDialog"));
    }

    [Fact]
    public void NextStopsRaisingProgressAtFive()
    {
        Open(2);
        Run("goto Key", "click Pick", "wait 1", "goto Axe", "click Pick", "wait 1", "click Next");
        // Open saves levels as 5 by default, and Next leaves it at 5.
        Assert.Equal(5, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void OnlineRestoresTheTimeScaleThatWasFrozen()
    {
        Open(0);
        Run("click Pause", "offline", "wait 0.1", "online", "wait 0.1");
        // Going offline and back online restores the time scale of 0 that the pause had set, not
        // 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Find("NoInternetDialog"));
    }
}
