/*
 * Checks startup and player profiles. One fact runs the built program as a separate mono process
 * and reads its standard output; the others boot in-process through GameTest and drive the title
 * scene. Profiles are created, selected and deleted through the player controller, and later Start
 * calls reload them from the players file to prove the changes were saved. Expectations cover the
 * windows opened, name validation in the create window, the worlds and levels a new player starts
 * with, and which player becomes current after a selection or deletion.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartCommandBootsToTheTitleWithTheCreateWindow()
    {
        // The executable is looked up beside the test assembly, so the build must place it there.
        string program = Path.Combine(Path.GetDirectoryName(typeof(ExampleGame).Assembly.Location), "Example.exe");
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + program + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
        // Pointing HOME at DataPath sends anything the process resolves through the home directory
        // into the test data directory.
        start.EnvironmentVariables["HOME"] = DataPath;
        using (Process process = Process.Start(start))
        {
            // Output is read to the end before waiting for exit, so a full output pipe cannot
            // stall the child while the test waits.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            Assert.Contains("Window title: Program", output);
            Assert.Contains("Scene: Title", output);
            Assert.Contains("Open windows: CreatePlayerWindow", output);
            Assert.Contains("Field NameField: Player", output);
        }
    }

    [Fact]
    public void ALaterRunLoadsTheSavedProfilesAndWelcomesTheSelectedOne()
    {
        StartWithPlayer("Anna", "Boris");
        Players.SelectPlayer("Anna");

        // The second Start reloads from disk. The selection made before it must come back as
        // current, and the list keeps creation order.
        Start();
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.False(Players.CreatePlayerWindow.activeSelf);
        Assert.Equal(new[] { "Anna", "Boris" }, Players.Players.Select(p => p.Name));
        Assert.Equal("Anna", Players.CurrentPlayerData.Name);
        Assert.Equal("Welcome, Anna!", TitleController.Instance.WelcomeText.text);
    }

    [Fact]
    public void TypingANameValidatesIt()
    {
        StartWithPlayer("Anna");
        SceneParts.Click(Players.PlayerCreateButton);
        EngineHost.Frame();
        Assert.True(Players.PlayerCreateWindowButton.CurrentButton.interactable);

        // A name with a leading space and different case still counts as existing. It shows the
        // duplicate notice and disables the button.
        Players.PlayerNameInputField.text = " anna";
        Assert.True(Players.ExistPlayerTextObject.activeSelf);
        Assert.False(Players.PlayerCreateWindowButton.CurrentButton.interactable);
        // Empty, spaced and punctuated names are rejected without the duplicate notice, which is
        // reserved for existing names.
        foreach (string name in new[] { "", "Bo ris", "Boris!" })
        {
            Players.PlayerNameInputField.text = name;
            Assert.False(Players.ExistPlayerTextObject.activeSelf);
            Assert.False(Players.PlayerCreateWindowButton.CurrentButton.interactable);
        }
        Players.PlayerNameInputField.text = "Boris";
        Assert.True(Players.PlayerCreateWindowButton.CurrentButton.interactable);
    }

    [Fact]
    public void CreatingAPlayerOpensOnlyTheFirstLevelSelectsSavesAndListsIt()
    {
        StartWithPlayer("Anna");
        Assert.False(Players.CreatePlayerWindow.activeSelf);
        PlayerData anna = Players.CurrentPlayerData;
        Assert.Equal("Anna", anna.Name);
        Assert.True(anna.IsSelected);
        // A new player has only the first of three worlds open and exactly one open level across
        // all worlds, level 1 of world 1. Ten other events are created for it.
        Assert.Equal(new[] { true, false, false }, anna.WorldsData.Select(w => w.IsOpen));
        Assert.Equal(1, anna.WorldsData.SelectMany(w => w.LevelsData).Count(l => l.IsOpen));
        Assert.True(anna.WorldsData[0].GetLevelData(1).IsOpen);
        Assert.Equal(10, anna.OtherEvents.Count);
        Assert.Equal("Welcome, Anna!", TitleController.Instance.WelcomeText.text);
        // The saved JSON uses a lowercase name key, so the check looks for that serialized pair.
        Assert.Contains("\"name\":\"Anna\"", File.ReadAllText(PlayersFile));

        SceneParts.Click(TitleScene.PlayersButton);
        // Only as many player buttons are active as there are players, and the selected one gets
        // the selected border sprite.
        Assert.True(Players.PlayersButtons[0].activeSelf);
        Assert.False(Players.PlayersButtons[1].activeSelf);
        Assert.Equal("Anna", Players.PlayersNamesTexts[0].text);
        Assert.Equal("Border selected", Players.PlayersBorders[0].sprite.name);
    }

    [Fact]
    public void SelectingAndDeletingSwitchTheCurrentPlayer()
    {
        StartWithPlayer("Anna", "Boris", "Clara");
        // Three players disable the create button; after a deletion it is enabled again.
        Assert.False(Players.PlayerCreateButton.CurrentButton.interactable);
        // The texture choice is stored per player. Set while the third player is current, it reads
        // 0 after switching to the first and 2 again when the third is reselected.
        Options.SelectTexture(2);
        Players.SelectPlayer("Anna");
        Assert.Equal(0, Options.TextureSelect);
        Assert.Equal("Welcome, Anna!", TitleController.Instance.WelcomeText.text);

        SceneParts.Click(TitleScene.PlayersButton);
        SceneParts.Click(Players.PlayersButtons[2].transform);
        Assert.Equal("Clara", Players.CurrentPlayerData.Name);
        Assert.Equal(2, Options.TextureSelect);
        Assert.Equal("Border selected", Players.PlayersBorders[2].sprite.name);
        Assert.Equal("Welcome, Clara!", TitleController.Instance.WelcomeText.text);

        SceneParts.Click(Players.PlayerDeleteButton);
        // The delete window's first child confirms. After the third player is deleted, the first
        // becomes current.
        SceneParts.Click(Players.DeletePlayerWindow.transform.GetChild(0));
        Assert.Equal("Anna", Players.CurrentPlayerData.Name);
        Assert.True(Players.PlayerCreateButton.CurrentButton.interactable);
        // SelectPlayer also takes an index. Deleting index 1 leaves one player, and that disables
        // the delete button.
        Players.SelectPlayer(1);
        Players.DeletePlayer();
        Assert.Equal("Anna", Players.Players.Single().Name);
        Assert.False(Players.PlayerDeleteButton.CurrentButton.interactable);

        // Restarting proves the deletions were saved and that the remaining player is stored as
        // selected.
        Start();
        Assert.Equal("Anna", Players.Players.Single().Name);
        Assert.True(Players.CurrentPlayerData.IsSelected);
    }
}
