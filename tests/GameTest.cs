using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's game with its own persistentDataPath, as the start command does.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
    protected static readonly PointerEventData Pointer = new PointerEventData(null);

    protected static PlayerController Players => PlayerController.Instance;
    protected static Options Options => Options.Instance;
    protected string PlayersFile => Path.Combine(DataPath, "Players");

    protected void Start() => ExampleGame.Start(DataPath);

    /// <summary>Starts and creates a player through the create window that opens on a first run.</summary>
    protected void StartWithPlayer(params string[] names)
    {
        Start();
        foreach (string name in names)
        {
            if (!Players.CreatePlayerWindow.activeSelf)
            {
                SceneParts.Click(TitleScene.PlayersButton);
                SceneParts.Click(Players.PlayerCreateButton);
            }
            EngineHost.Frame();
            Players.PlayerNameInputField.text = name;
            SceneParts.Click(Players.PlayerCreateWindowButton);
        }
    }

    /// <summary>Gives one star to the first levels in order, world after world.</summary>
    protected static void StarLevels(int count)
    {
        for (int i = 0; i < count; i++)
            Players.SetLevelState(i / 10 + 1, i % 10 + 1, true, true, 1);
    }

    public void Dispose()
    {
        Assert.DoesNotContain(EngineHost.Shown, line => line.StartsWith("Exception"));
        EngineHost.Reset();
        if (Directory.Exists(DataPath))
            Directory.Delete(DataPath, true);
    }
}
