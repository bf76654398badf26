using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the start does: its scenes, its typed commands and what it prints.</summary>
static class Juego
{
    /// <summary>A first start: no saved data.</summary>
    public static void New(string scene)
    {
        PlayerPrefs.DeleteAll();
        Start(scene);
    }

    /// <summary>A later start: what the earlier one saved is read back from the file.</summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.scenes[""] = () => { };
        Engine.quit = false;
        PlayerPrefs.prefs = null;
        Engine.LoadScene(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    public static string Output(params string[] commands)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Run(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Text(string name) => Get<Text>(name).text;

    public static string[] Children(GameObject parent) => parent.transform.children.Select(c => c.gameObject.name).ToArray();
}
