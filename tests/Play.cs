using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs typed commands through the example's scenes, as a player at the prompt would.
/// </summary>
public static class Play
{
    private static bool _registered;

    /// <summary>
    /// Opens the main menu; with game set, starts the Game scene and runs its first frame.
    /// </summary>
    public static string Start(bool game = true)
    {
        if (!_registered)
        {
            Scenes.Register();
            _registered = true;
        }
        Shell.Start();
        return game ? Run("click OnStart") : Shell.Screen();
    }

    /// <summary>
    /// Runs each command and returns the last screen.
    /// </summary>
    public static string Run(params string[] commands)
    {
        var screen = "";
        foreach (var command in commands)
        {
            screen = Shell.Run(command);
        }
        return screen;
    }

    /// <summary>
    /// The first active object of that name.
    /// </summary>
    public static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;

    public static T Find<T>(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<T>();

    public static int Count(GlobalInventory.ResourceType type) => Find<GlobalInventory>("GameController").resourceDictionary[type];
}
