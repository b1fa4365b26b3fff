/*
 * Checks three title-scene extras: the wallpaper gallery, the story list and the ring mosaic
 * mini-game. The gallery fact reaches outside the game, reading the Windows registry and the
 * system wallpaper through a user32 call, so it needs a Windows desktop. The story and mosaic
 * facts unlock content through the player's stored states or starred levels, then drive the UI by
 * clicks and, for the mosaic, by simulated circular drags. Helpers compute a ring's angle from its
 * rotation and turn a ring by a given number of degrees around the pointer origin.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleExtrasTests : GameTest
{
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern int SystemParametersInfo(int action, int param, StringBuilder value, int flags);

    [Fact]
    public void TheWallpaperGalleryUnlocksBackgroundsAndSetsTheDesktop()
    {
        StartWithPlayer("Anna");
        WallpaperController gallery = TitleScene.Wallpapers;
        // The gallery index is set to 1 before opening. That background is unlocked, and the
        // previous button is disabled at that index.
        gallery.CurrentBack = 1;
        SceneParts.Click(TitleScene.WallpapersButton);
        Assert.Equal("Meadow", gallery.BackgroundImage.sprite.name);
        Assert.False(gallery.PreviousButton.CurrentButton.interactable);
        Assert.False(gallery.LockBackgroundObject.activeSelf);

        SceneParts.Click(gallery.NextButton);
        Assert.Equal("Night Lake", gallery.BackgroundImage.sprite.name);
        // The last background stays locked until enough levels have stars. Stepping back and forth
        // after starring 30 refreshes the lock.
        Assert.False(gallery.NextButton.CurrentButton.interactable);
        Assert.True(gallery.LockBackgroundObject.activeSelf);
        Assert.False(gallery.SetWallpaperButton.activeSelf);
        StarLevels(30);
        SceneParts.Click(gallery.PreviousButton);
        SceneParts.Click(gallery.NextButton);
        Assert.False(gallery.LockBackgroundObject.activeSelf);

        SceneParts.Click(gallery.SetWallpaperButton.transform);
        // Setting the wallpaper writes style values under the current user's desktop key and
        // points the system wallpaper at the background file under StreamingAssets.
        using (RegistryKey desktop = Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop"))
        {
            Assert.Equal("2", desktop.GetValue("WallpaperStyle"));
            Assert.Equal("0", desktop.GetValue("TileWallpaper"));
        }
        StringBuilder wallpaper = new StringBuilder(4096);
        // The buffer's capacity is passed as its size so the returned path fits; the path must
        // match the gallery's file and exist on disk.
        SystemParametersInfo(0x73, wallpaper.Capacity, wallpaper, 0);
        Assert.Equal(Application.streamingAssetsPath + "/Backgrounds/Night Lake.jpg", wallpaper.ToString());
        Assert.True(File.Exists(wallpaper.ToString()));
    }

    [Fact]
    public void AStoryOpensOnceItsDialogWasShown()
    {
        StartWithPlayer("Anna");
        SceneParts.Click(TitleScene.StoriesButton);
        EngineHost.Frame();
        Button first = TitleScene.Stories[0].GetComponent<Button>();
        Assert.False(first.enabled);
        Assert.Equal("Story locked", first.GetComponent<Image>().sprite.name);

        // Story 1 opens once dialog 1 is marked shown, but a frame must pass before the button
        // picks up the new state. Story 2 stays locked.
        Players.SetDialogsShowedStateWithId(1, true);
        EngineHost.Frame();
        Assert.True(first.enabled);
        Assert.Equal("Story open", first.GetComponent<Image>().sprite.name);
        Assert.False(TitleScene.Stories[1].GetComponent<Button>().enabled);

        EngineHost.Shown.Clear();
        // Opening description 2 activates only the second of the first three panel children and
        // fills the title and text children. It also plays exactly one click sound.
        TitleScene.StoryPanel.OpenDescription(2);
        Transform panel = TitleScene.StoryPanel.transform;
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => panel.GetChild(i).gameObject.activeSelf));
        Assert.Equal("The Sea Lights", panel.GetChild(3).GetComponent<TMPro.TMP_Text>().text);
        Assert.StartsWith("The lighthouse keeper", panel.GetChild(4).GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal(new[] { "Sound: Click at volume 0.4" }, EngineHost.Shown);
    }

    private static float Angle(GameObject ring)
    {
        Quaternion rotation = ring.transform.rotation;
        // For a rotation about z, z = sin(θ/2) and w = cos(θ/2), so 2·atan2(z, w) recovers θ.
        // Adding 360 and taking the remainder maps it into 0 to 360; for example, -90 becomes 270.
        return (float)((2 * Math.Atan2(rotation.z, rotation.w) * 180 / Math.PI + 360) % 360);
    }

    /// <summary>Presses on the ring, moves the pointer around the centre over frames to turn it by degrees, releases.</summary>
    private static void Turn(GameObject ring, float degrees)
    {
        // The pointer starts 100 units along x from the origin, which serves as the ring's centre,
        // at angle 0.
        Input.mousePosition = new Vector3(100, 0);
        Input.SetMouseButton(0, true);
        ring.SendMessage("OnMouseDown");
        for (int step = 1; step <= 4; step++)
        {
            // The turn is split into four equal steps. For 180 degrees, the pointer passes 45, 90,
            // 135 and 180 degrees on a circle of radius 100.
            double angle = degrees * step / 4 * Math.PI / 180;
            Input.mousePosition = new Vector3((float)(100 * Math.Cos(angle)), (float)(100 * Math.Sin(angle)));
            EngineHost.Frame();
        }
        Input.SetMouseButton(0, false);
        ring.SendMessage("OnMouseUp");
    }

    [Fact]
    public void TheMosaicOpensAfterFiveLevelsAndIsSolvedRingByRing()
    {
        StartWithPlayer("Anna");
        SceneParts.Click(TitleScene.StoriesButton);
        EngineHost.Frame();
        Assert.False(TitleScene.MosaicButton.enabled);
        // Five starred levels enable the mosaic button, but only after the title scene is
        // reloaded.
        StarLevels(5);
        ScenesController.LoadScene(Scenes.Title);
        SceneParts.Click(TitleScene.StoriesButton);
        EngineHost.Frame();
        Assert.True(TitleScene.MosaicButton.enabled);

        SceneParts.Click(TitleScene.MosaicButton);
        EngineHost.Frame();
        GameObject window = TitleScene.Mosaic.gameObject;
        // Children are found by position: the first six are the rings, and child 13 holds the
        // solved count.
        Transform[] children = Enumerable.Range(0, window.transform.childCount).Select(window.transform.GetChild).ToArray();
        GameObject[] rings = children.Take(6).Select(t => t.gameObject).ToArray();
        TMPro.TMP_Text count = window.transform.GetChild(13).GetComponent<TMPro.TMP_Text>();
        Assert.True(children.Single(t => t.name == "Info").gameObject.activeSelf);
        Assert.DoesNotContain(rings, r => r.activeSelf);

        // Level button 2 loads mosaic 3, and the ring and background sprites are named after that
        // set.
        SceneParts.Click(TitleScene.MosaicLevelButtons[2]);
        EngineHost.Frame();
        Assert.All(rings, r => Assert.True(r.activeSelf));
        Assert.Equal("Mosaic 3 ring 6", rings[5].GetComponent<Image>().sprite.name);
        Assert.Equal("Mosaic background 3", children.Single(t => t.name == "Picture").GetComponent<Image>().sprite.name);
        Assert.Equal("0/6", count.text);

        // Turning by minus the current angle brings a ring to 0. Aligning the sixth ring first
        // leaves the count at 0/6, as does turning the first ring to 180; only aligning the first
        // ring raises it to 1/6.
        Turn(rings[5], -Angle(rings[5]));
        Turn(rings[0], 180 - Angle(rings[0]));
        Assert.Equal("0/6", count.text);
        Turn(rings[0], -Angle(rings[0]));
        Assert.Equal("1/6", count.text);
        Assert.Equal("Sound: ColorComplete at volume 0.3", EngineHost.Shown.Last());
        Assert.True(Angle(rings[0]) < 0.01f);
        // A solved ring no longer turns, so a 90 degree drag leaves it at 0.
        Turn(rings[0], 90);
        Assert.True(Angle(rings[0]) < 0.01f);
        // The remaining rings are aligned in order. After the last one, the rings hide and the
        // fanfare shows.
        for (int i = 1; i < 6; i++)
            Turn(rings[i], -Angle(rings[i]));
        Assert.Equal("6/6", count.text);
        Assert.DoesNotContain(rings, r => r.activeSelf);
        Assert.True(children.Single(t => t.name == "Fanfare").gameObject.activeSelf);
        // The window stays open through 190 frames and closes within the next 20.
        EngineHost.Frames(190);
        Assert.True(window.activeSelf);
        EngineHost.Frames(20);
        Assert.False(window.activeSelf);

        SceneParts.Click(TitleScene.MosaicButton);
        SceneParts.Click(TitleScene.MosaicExitButton);
        // Leaving through the exit button stores the mini-game as done for the player.
        Assert.True(Players.GetMiniGame());
    }
}
