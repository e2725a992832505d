using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's commands, as a player types them.</summary>
static class Play
{
    /// <summary>Runs the commands and returns what the game printed.</summary>
    public static string Run(params string[] commands) => Printed(() => Array.ForEach(commands, Game.Do));

    /// <summary>A new start on the main menu with the given progress saved (0: nothing saved).</summary>
    public static string New(int levels = 0)
    {
        var printed = Printed(Game.Start);
        if (levels > 0) PlayerPrefs.SetInt("levels", levels);
        return printed;
    }

    /// <summary>Opens a level (0-based) from the main menu, through level selection and the briefing.</summary>
    public static string Open(int level, int levels = 5)
    {
        New(levels);
        return Run("click Play", "click Level" + (level + 1), "wait 1.2", "click OK", "wait 0.1");
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    static string Printed(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
