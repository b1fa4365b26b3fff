using System;
using System.Linq;
using Microsoft.Win32;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of a start: the scenes in the build, the desktop the game runs on, and the
/// frames until the title is up.
/// </summary>
public static class ExampleGame
{
    public static void Start(string persistentDataPath = null)
    {
        EngineHost.Reset();
        if (persistentDataPath != null)
        {
            Application.persistentDataPath = persistentDataPath;
        }
        Game.LastChoosedWorld = 0;
        Registry.CurrentUser.CreateSubKey("Control Panel\\Desktop").Close();
        SceneManager.Register("Loader", LoaderScene.Build);
        SceneManager.Register(Scenes.Title, TitleScene.Build);
        SceneManager.Register(Scenes.Map, MapScene.Build);
        SceneManager.Register(Scenes.Gameplay, GameplayScene.Build);
        SceneManager.LoadScene("Loader");
        RunUntil(() => SceneManager.GetActiveScene().name == Scenes.Title);
        EngineHost.Frames(5);
    }

    /// <summary>Runs frames until the condition holds; false when it did not within the frames given.</summary>
    public static bool RunUntil(Func<bool> condition, int frames = 500)
    {
        for (int i = 0; i < frames && !condition(); i++)
        {
            EngineHost.Frame();
        }
        return condition();
    }

    /// <summary>Starts the game and prints what the title shows.</summary>
    public static int Main()
    {
        Start();
        Report();
        return 0;
    }

    public static void Report()
    {
        Console.WriteLine("Scene shown: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Open windows: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>()
            .Where(t => t.name.EndsWith("Window")).Select(t => t.name)));
        foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>().Where(t => t.text != ""))
        {
            Console.WriteLine("Text " + text.name + ": " + text.text);
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
        {
            Console.WriteLine("Text " + text.name + ": " + text.text);
        }
        foreach (InputField field in UnityEngine.Object.FindObjectsOfType<InputField>())
        {
            Console.WriteLine("Field " + field.name + ": " + field.text);
        }
    }
}
