/*
 * Tests the world map end to end. StartOnMap creates a player named Anna through GameTest, records
 * level progress and presses Play on the title; each test then clicks world, level and menu
 * buttons and checks the map objects, the active scene or the player's data. World numbers passed
 * to PlayerController start at 1, while WorldsData, MapScene.WorldButtons and Map.Levels are
 * indexed from zero. The tests run a frame after a click that changes scene before reading the
 * scene name. The last two tests skip the map and check what LoadData reads back.
 */
using System.IO;
using System.Linq;
using Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests : GameTest
{
    private static MapController Map => MapController.Instance;

    /// <summary>
    /// Each tuple opens that level of that world and sets whether it was passed and how many stars
    /// it has. The frame after Play lets Map load before the assertion.
    /// </summary>
    private void StartOnMap(params (int world, int level, bool passed, int stars)[] progress)
    {
        StartWithPlayer("Anna");
        foreach (var (world, level, passed, stars) in progress)
            Players.SetLevelState(world, level, true, passed, stars);
        SceneParts.Click(TitleScene.PlayButton);
        EngineHost.Frame();
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ChoosingAWorldShowsItsLevels()
    {
        // Level 1 is passed with two stars and levels 2 and 7 are open, so the first three slots
        // show starred, open and locked. World 2 was never opened, so its button stays hidden.
        StartOnMap((1, 1, true, 2), (1, 2, false, 0), (1, 7, false, 0));
        Assert.False(Map.LevelHolder.activeSelf);
        Assert.False(MapScene.WorldButtons[1].gameObject.activeSelf);
        SceneParts.Click(MapScene.WorldButtons[0]);

        Assert.True(Map.LevelHolder.activeSelf);
        Assert.Equal("Green Valley", Map.WorldNameText.text);
        MapLevel starred = Map.Levels[0], open = Map.Levels[1], locked = Map.Levels[2];
        Assert.Equal("Level starred", starred.MainImage.sprite.name);
        Assert.Equal(new[] { true, true, false }, starred.StarsObjects.Select(s => s.activeSelf));
        Assert.Equal("Sunrise", starred.LevelNameText.text);
        Assert.Equal("1", starred.LevelImageObject.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("Level open", open.MainImage.sprite.name);
        Assert.False(open.StarsMainObject.activeSelf || open.Close.activeSelf || open.LevelNameText.gameObject.activeSelf);
        Assert.Equal("Level locked", locked.MainImage.sprite.name);
        Assert.True(locked.Close.activeSelf);
        Assert.Equal(new[] { false, true }, Map.PageSwitcher.Pages.Select(p => p.activeSelf));

        // While Game.AnyWindowActive is true, Close leaves the level holder open. Once it is
        // false, Close hides the holder, and LastChoosedWorld stays 0 for the first world button.
        Game.AnyWindowActive = true;
        SceneParts.Click(MapScene.CloseButton);
        Assert.True(Map.LevelHolder.activeSelf);
        Game.AnyWindowActive = false;
        SceneParts.Click(MapScene.CloseButton);
        Assert.False(Map.LevelHolder.activeSelf);
        Assert.Equal(0, Game.LastChoosedWorld);
    }

    [Fact]
    public void AnOpenLevelStartsTheGameplayAndALockedOneDoesNot()
    {
        // Only level 2 is opened, so Levels[2] (level 3) is locked, and clicking it and running a
        // frame leaves the map in place.
        StartOnMap((1, 2, false, 0));
        SceneParts.Click(MapScene.WorldButtons[0]);
        SceneParts.Click(Map.Levels[2]);
        EngineHost.Frame();
        Assert.Equal("Map", SceneManager.GetActiveScene().name);

        // Levels[1] is level 2. The click plays the Hit sound and sets CurrentLevel at once, and
        // the scene is checked after a frame.
        SceneParts.Click(Map.Levels[1]);
        Assert.Equal("Sound: Hit at volume 0.5", EngineHost.Shown.Last());
        Assert.Equal(2, Players.CurrentPlayerData.CurrentLevel);
        EngineHost.Frame();
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);

        // Back on the map, with level 4 of world 1 opened but not passed, Continue is expected to
        // start level 4 rather than the level 2 chosen before.
        ScenesController.LoadScene(Scenes.Map);
        Players.SetLevelState(1, 4, true, false);
        SceneParts.Click(Map.ContinueButton.transform);
        EngineHost.Frame();
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Players.CurrentPlayerData.CurrentWorld);
        Assert.Equal(4, Players.CurrentPlayerData.CurrentLevel);
    }

    [Fact]
    public void TheFirstDueMapEventOpensTheNextWorldOnce()
    {
        // Passing level 10 of world 1 opens world 2 (WorldsData[1]) and marks event 9 achieved,
        // but it leaves world 3 closed.
        StartOnMap((1, 10, true, 1));
        Assert.True(Players.CurrentPlayerData.WorldsData[1].IsOpen);
        Assert.True(Players.GetOtherEvent(9).Achieved);
        Assert.False(Players.CurrentPlayerData.WorldsData[2].IsOpen);

        // With world 2 closed again, reloading the map must not reopen it, because event 9 is
        // already achieved.
        Players.SetWorldState(2, false);
        Map.ReloadScene();
        Assert.False(Players.CurrentPlayerData.WorldsData[1].IsOpen);
    }

    [Fact]
    public void TheMapLeadsBackToTheTitleAndToTheOptions()
    {
        StartOnMap();
        // After the options window is closed, ReloadScene stays on Map. Back plus a frame then
        // returns to the title, which greets the current player by name.
        SceneParts.Click(MapScene.OptionsButton);
        Assert.True(Options.OptionsWindow.activeSelf);
        Options.EnableOptionsWindow(false);
        Map.ReloadScene();
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        SceneParts.Click(MapScene.BackButton);
        EngineHost.Frame();
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.Equal("Welcome, Anna!", TitleController.Instance.WelcomeText.text);
    }

    [Fact]
    public void TheGameplayFollowsTheTextureAndTheDifficulty()
    {
        // SelectTexture takes a zero-based index, so texture 1 gives cell sprites named Cell
        // texture 2. Gameplay starts with the numbers hidden.
        StartOnMap();
        Options.SelectTexture(1);
        SceneParts.Click(MapScene.WorldButtons[0]);
        SceneParts.Click(Map.Levels[0]);
        EngineHost.Frames(2);
        GameplayController gameplay = GameplayController.Instance;
        Assert.Equal("Cell texture 2", gameplay.Cells[0].sprite.name);
        Assert.False(gameplay.Numbers[0].activeSelf);

        // Option changes made during gameplay apply at once: every cell takes the new texture,
        // casual mode shows all numbers and advanced mode hides them.
        Options.SelectTexture(2);
        Assert.All(gameplay.Cells, cell => Assert.Equal("Cell texture 3", cell.sprite.name));
        Options.CasualModeToggle.isOn = true;
        Assert.True(gameplay.Numbers.All(n => n.activeSelf));
        Options.AdvancedModeToggle.isOn = true;
        Assert.DoesNotContain(gameplay.Numbers, n => n.activeSelf);
    }

    [Fact]
    public void LevelCollidersFollowTheLevelOnlyWithoutTheTutorial()
    {
        StartOnMap();
        SceneParts.Click(MapScene.WorldButtons[0]);
        // With the tutorial on, the second level's collider is enabled. Once the tutorial is off,
        // SetWorldId(1) refreshes the slots, leaving only the first level's collider enabled.
        Assert.True(Map.Levels[1].Collider2D.enabled);

        Players.CurrentPlayerData.IsTutorialActive = false;
        Map.SetWorldId(1);
        Assert.True(Map.Levels[0].Collider2D.enabled);
        Assert.False(Map.Levels[1].Collider2D.enabled);
    }

    [Fact]
    public void AnOpenWorldIsRecordedForAProfileSavedWithNoList()
    {
        StartWithPlayer("Anna");
        // The saved JSON is rewritten so openWorld is null instead of an empty list. SetOpenWorld
        // must cope with that profile and still save world 2.
        File.WriteAllText(PlayersFile, File.ReadAllText(PlayersFile).Replace("\"openWorld\":[]", "\"openWorld\":null"));
        Players.LoadData();
        Assert.Null(Players.CurrentPlayerData.openWorld);
        Players.SetOpenWorld(2);
        Players.LoadData();
        Assert.True(Players.GetOpenWorld(2));
    }

    [Fact]
    public void ProgressRecordsAreSaved()
    {
        StartWithPlayer("Anna");
        // From level 1, OpenNextLevel moves CurrentLevel to 2. With the two SetLevelState calls,
        // levels 1 to 3 of world 1 end open and level 4 stays closed.
        Players.CurrentPlayerData.CurrentLevel = 1;
        Players.OpenNextLevel();
        Players.SetLevelState(1, 1, true, true, 3);
        Players.SetLevelState(1, 3, true, false);
        Players.SetWorldState(2, true);
        // Adding 10 and removing 15 gives -5 after the reload, so removal does not stop at zero.
        Players.AddCurrency(10);
        Players.RemoveCurrency(15);
        Players.SetDialogsShowedStateWithId(2, true);
        Players.SetPrecastObjectState(1, true);
        Players.SetPrecastObjectPartState(8, true);
        Players.SetOtherEventState(3, true);
        Players.SetTutorialState(1, true);
        Players.SetOpenWorld(2);
        Players.SetMinigame(true);

        Players.LoadData();
        Assert.Equal(new[] { true, true, true, false }, Players.CurrentPlayerData.WorldsData[0].LevelsData.Take(4).Select(l => l.IsOpen));
        Assert.Equal(2, Players.CurrentPlayerData.CurrentLevel);
        Assert.Equal(-5, Players.CurrentPlayerData.CurrencyQuantity);
        Assert.True(Players.GetDialogsShowedStateWithId(2).Achieved && Players.GetPrecastObjectState(1).Achieved
            && Players.GetPrecastObjectPartState(8).Achieved && Players.GetOtherEvent(3).Achieved && Players.GetTutorialStates(1).Achieved);
        Assert.False(Players.GetDialogsShowedStateWithId(1).Achieved);
        // No comics record was made, so this gives null rather than an unachieved record.
        Assert.Null(Players.GetComicsState(1));
        Assert.True(Players.GetOpenWorld(2) && Players.GetMiniGame());
        Assert.False(Players.GetOpenWorld(3));

        // GetMaxOpenWorld gives world 2, while GetMaxOpenWorldInt gives 1, one less than its Id.
        // World 2 has no open level, and level 1 is the only passed level.
        Assert.Equal(2, Players.GetMaxOpenWorld().Id);
        Assert.Equal(1, Players.GetMaxOpenWorldInt());
        Assert.Equal(3, Players.GetMaxOpenLevel(1).Id);
        Assert.Null(Players.GetMaxOpenLevel(2));
        Assert.Equal(1, Players.GetMaxCompleteLevel().Id);
        Assert.Equal(1, Players.GetMaxCompleteLevelInWorld(0).Id);
        Assert.Equal(1, Players.GetMaxCompleteLevelInt());
        // With levels 1 to 3 open, GetMaxOpenBack gives 3. GetCurrentBack follows CurrentLevel:
        // level 2 gives 1 and level 5 gives 2.
        Assert.Equal(3, Players.GetMaxOpenBack());
        Assert.Equal(1, Players.GetCurrentBack());
        Players.CurrentPlayerData.CurrentLevel = 5;
        Assert.Equal(2, Players.GetCurrentBack());
    }
}
