/*
 * Checks the options window through xUnit facts built on GameTest. Each fact starts the game with
 * or without stored players, drives widgets such as sliders, toggles and texture checkmarks, and
 * reads the result back from the player data, the audio controller, the screen and the lines
 * EngineHost records as shown. Settings persist across Start calls, so a second Start inside a
 * fact reloads what the first run saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
    [Fact]
    public void WithoutAPlayerTheOptionsStartFromTheDefaults()
    {
        Start();
        // With no player, the music slider sits at step 5 while the sound volume reads as the
        // fraction 0.5.
        Assert.Equal(5, Options.MusicSlider.value);
        Assert.Equal(0.5f, Options.SoundVolume);
        Assert.True(Options.FullScreenToggle.isOn);
        Assert.True(Options.GameCursorToggle.isOn);
        Assert.Equal(Difficulty.None, Options.DifficultyMode);
        Assert.False(Options.CasualModeToggle.isOn || Options.AdvancedModeToggle.isOn);
        // Texture index 0 is the default choice, so its checkmark is expected active.
        Assert.True(Options.CellTexturesCheckmarks[0].activeSelf);
        // Startup applies the screen and cursor settings, and EngineHost records each as a shown
        // line. The expected text fixes the default resolution and full-screen mode.
        Assert.Contains("Screen: 1366x768, full screen", EngineHost.Shown);
        Assert.Contains("Cursor: Cursor (ForceSoftware)", EngineHost.Shown);
    }

    [Fact]
    public void OptionsChangedInTheWindowReachThePlayerAndAreSavedOnClose()
    {
        StartWithPlayer("Anna");
        SceneParts.Click(TitleScene.OptionsButton);
        Options.MusicSlider.value = 7;
        Options.SoundSlider.value = 2;
        // Slider steps are tenths, so value 7 maps to 0.7. The comparisons use 5 decimal places to
        // absorb float rounding.
        Assert.Equal(0.7f, Players.CurrentPlayerData.MusicVolume, 5);
        Assert.Equal(0.7f, AudioController.Instance.Music.volume, 5);
        // Sound slider 2 gives 0.2, and the first sound source scales it by 0.8, so its volume is
        // expected at 0.16.
        Assert.Equal(0.8f * 0.2f, AudioController.Instance.Sounds[0].Source.volume, 5);

        Options.GameCursorToggle.isOn = false;
        Assert.False(Players.CurrentPlayerData.IsCustomCursor);
        // Last picks the newest cursor line, since the startup line for the default cursor also
        // begins with Cursor.
        Assert.Equal("Cursor: system", EngineHost.Shown.Last(l => l.StartsWith("Cursor")));
        Options.FullScreenToggle.isOn = false;
        Assert.False(Screen.fullScreen);
        // The screen changes at once, but the player's stored flag is checked only after a frame.
        // That frame is when the screen mode is expected to reach the player data.
        EngineHost.Frame();
        Assert.False(Players.CurrentPlayerData.IsFullscreen);

        // For a fresh player, opening the difficulty window turns casual on by itself.
        Options.EnableDifficultyWindow(true);
        Assert.True(Options.CasualModeToggle.isOn);
        Assert.Equal("Casual: the numbers show where to start.", Options.DifficultyDescriptionText.text);
        // The two difficulty toggles exclude each other in both directions. Turning one on also
        // updates the player's mode and the description text.
        Options.AdvancedModeToggle.isOn = true;
        Assert.False(Options.CasualModeToggle.isOn);
        Assert.Equal(Difficulty.Advenced, Players.CurrentPlayerData.DifficultyMode);
        Assert.Equal("Advanced: no hints, only your eyes.", Options.DifficultyDescriptionText.text);
        Options.CasualModeToggle.isOn = true;
        Assert.False(Options.AdvancedModeToggle.isOn);

        // A texture is picked by clicking the parent of its checkmark. Afterwards only the chosen
        // checkmark is active, and its index is stored on the player.
        SceneParts.Click(Options.CellTexturesCheckmarks[2].transform.parent);
        Assert.Equal(new[] { false, false, true }, Options.CellTexturesCheckmarks.Select(c => c.activeSelf));
        Assert.Equal(2, Players.CurrentPlayerData.SelectedTextureIndex);

        // Closing the window saves the settings. The following Start reloads them, and the window
        // shows the stored values.
        Options.EnableOptionsWindow(false);
        Start();
        Assert.Equal(7, Options.MusicSlider.value);
        Assert.False(Options.GameCursorToggle.isOn);
        Assert.Equal(Difficulty.Casual, Options.DifficultyMode);
        Assert.True(Options.CellTexturesCheckmarks[2].activeSelf);
    }

    [Fact]
    public void AScreenModeChangedOutsideTheWindowIsSaved()
    {
        StartWithPlayer("Anna");
        Screen.fullScreen = false;
        EngineHost.Frame();
        // The players file is read directly, so a screen change made outside the window must reach
        // disk within one frame, not only when the window closes.
        Assert.Contains("\"isFullscreen\":false", File.ReadAllText(PlayersFile));
        Options.EnableOptionsWindow(true);
        Assert.False(Options.FullScreenToggle.isOn);
    }

    [Fact]
    public void SelectingAPlayerShowsItsStoredScreenModeAndDifficulty()
    {
        StartWithPlayer("Anna", "Ben");
        // Casual is set on the player who is current after setup, before the first player is
        // selected and switched to windowed.
        Options.CasualModeToggle.isOn = true;
        Players.SelectPlayer("Anna");
        Screen.fullScreen = false;
        EngineHost.Frame();
        Players.SelectPlayer("Ben");
        Assert.True(Options.FullScreenToggle.isOn && Options.CasualModeToggle.isOn);

        Players.SelectPlayer("Anna");
        // Reselecting the first player restores its windowed mode to both the screen and the
        // toggle. It also clears both difficulty toggles, since that player's mode is None.
        Assert.False(Screen.fullScreen || Options.FullScreenToggle.isOn);
        Assert.False(Options.CasualModeToggle.isOn || Options.AdvancedModeToggle.isOn);
        Assert.Equal(Difficulty.None, Players.CurrentPlayerData.DifficultyMode);
    }

    [Fact]
    public void LabelsAndTextsComeFromTheLanguageStrings()
    {
        Start();
        Assert.Equal("English", Game.Language);
        Assert.Equal("PLAY", TitleScene.PlayButton.transform.GetChild(0).GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal("Program", TitleScene.NameText.text);
        Assert.Equal("Player", Players.PlayerNameInputField.text);
        // An unknown key falls back to the key text itself.
        Assert.Equal("no_such_key", Localizator.GetText("no_such_key"));
        // GetRegexText replaces the placeholder with the given value, non-ASCII letters included.
        Assert.Equal("Welcome, Zoë!", Localizator.GetRegexText("title_welcome_txt", "%name%", "Zoë"));
        Assert.Equal("Snow Peaks", Localizator.GetText("world_3_name"));
    }

    [Fact]
    public void SoundsPlayByKeyAtThePlayersVolume()
    {
        StartWithPlayer("Anna");
        Players.CurrentPlayerData.SoundVolume = 0.3f;
        AudioController.Refresh();
        AudioController.PlaySound(AudioKey.Hit);
        // AudioKey.Hit is expected on the source at index 1, while index 2 stays silent.
        Assert.True(AudioController.Instance.Sounds[1].Source.isPlaying);
        Assert.False(AudioController.Instance.Sounds[2].Source.isPlaying);
        // After Refresh, the changed 0.3 volume is what the played sound reports.
        Assert.Equal("Sound: Hit at volume 0.3", EngineHost.Shown.Last());
    }
}
