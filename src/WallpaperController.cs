using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class that is responsible for the wallpaper window.
/// </summary>
public class WallpaperController : MonoBehaviour
{
    /// <summary>
    /// Enum for specifying wallpaper style.
    /// </summary>
    public enum Style
    {
        Tiled, Centered, Stretched
    }

    /// <summary>
    /// Constant for indicating to OS which parameter is changed.
    /// </summary>
    const int SPI_SETDESKWALLPAPER = 20;
    const int SPIF_UPDATEINIFILE = 0x01;
    const int SPIF_SENDWININICHANGE = 0x02;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>.
    /// </summary>
    [SerializeField]
    private GameObject wallpapersWindow;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>.
    /// </summary>
    [SerializeField]
    private Image backgroundImage;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>.
    /// </summary>
    [SerializeField]
    private GameObject lockBackgroundObject;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>.
    /// </summary>
    [SerializeField]
    private GameObject setWallpaperButton;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>.
    /// </summary>
    [SerializeField]
    private List<Sprite> backgrounds;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>.
    /// </summary>
    [SerializeField]
    private ButtonState nextButton;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>.
    /// </summary>
    [SerializeField]
    private ButtonState previousButton;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>.
    /// </summary>
    [SerializeField]
    private int currentBack;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>.
    /// </summary>
    [SerializeField]
    private InputField scriptText;

    /// <summary>
    /// Gets or sets the wallpapers window.
    /// </summary>
    /// <value>
    /// GameObject.
    /// </value>
    public GameObject WallpapersWindow
    {
        get => this.wallpapersWindow;
        set => this.wallpapersWindow = value;
    }

    /// <summary>
    /// Gets or sets the background image.
    /// </summary>
    /// <value>
    /// Image.
    /// </value>
    public Image BackgroundImage
    {
        get => this.backgroundImage;
        set => this.backgroundImage = value;
    }

    /// <summary>
    /// Gets or sets the lock background object.
    /// </summary>
    /// <value>
    /// GameObject.
    /// </value>
    public GameObject LockBackgroundObject
    {
        get => this.lockBackgroundObject;
        set => this.lockBackgroundObject = value;
    }

    /// <summary>
    /// Gets or sets the set wallpaper button.
    /// </summary>
    /// <value>
    /// GameObject.
    /// </value>
    public GameObject SetWallpaperButton
    {
        get => this.setWallpaperButton;
        set => this.setWallpaperButton = value;
    }

    /// <summary>
    /// Gets or sets the list of backgrounds.
    /// </summary>
    /// <value>
    /// The list of sprites.
    /// </value>
    public List<Sprite> Backgrounds
    {
        get => this.backgrounds;
        set => this.backgrounds = value;
    }

    /// <summary>
    /// Gets or sets the next button.
    /// </summary>
    /// <value>
    /// ButtonState.
    /// </value>
    public ButtonState NextButton
    {
        get => this.nextButton;
        set => this.nextButton = value;
    }

    /// <summary>
    /// Gets or sets the previous button.
    /// </summary>
    /// <value>
    /// ButtonState.
    /// </value>
    public ButtonState PreviousButton
    {
        get => this.previousButton;
        set => this.previousButton = value;
    }

    /// <summary>
    /// Gets or sets the current back.
    /// </summary>
    /// <value>
    /// Int.
    /// </value>
    public int CurrentBack
    {
        get => this.currentBack;
        set => this.currentBack = value;
    }

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern int SystemParametersInfo(
        int uAction,
        int uParam,
        string lpvParam,
        int fuWinIni);

    /// <summary>
    /// Sets the desktop wallpaper to the background with the given index.
    /// </summary>
    public void Set(int index, Style style)
    {

        string currentDir = Application.streamingAssetsPath + "/Backgrounds/";
        string setWallpaperDirectory = currentDir + this.Backgrounds[index].name + ".jpg";

        //Sets Wallpaper to be Stretched
        RegistryKey key = Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop", true);
        // Only one of the three branches runs, because Style has just these three values.
        if (style == Style.Stretched)
        {
            key.SetValue(@"WallpaperStyle", 2.ToString());
            key.SetValue(@"TileWallpaper", 0.ToString());
        }
        //Sets Wallpaper to be Centered
        if (style == Style.Centered)
        {
            key.SetValue(@"WallpaperStyle", 1.ToString());
            key.SetValue(@"TileWallpaper", 0.ToString());
        }
        //Sets wallpaper to be tiled
        if (style == Style.Tiled)
        {
            key.SetValue(@"WallpaperStyle", 1.ToString());
            key.SetValue(@"TileWallpaper", 1.ToString());
        }
        key.Close();

        //Sets the wallpaper to the Background Image
        try
        {
            // SPIF_UPDATEINIFILE saves the change to the user profile, and SPIF_SENDWININICHANGE
            // tells other windows about it. Together they give 0x03. The return value is ignored,
            // so a failed change is silent.
            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, setWallpaperDirectory, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Shows the current background on wake.
    /// </summary>
    void Awake()
    {
        // Shows the first gallery entry when the object wakes. CurrentBack starts at its
        // serialized value here, not at 0.
        this.SetBack();
    }

    /// <summary>
    /// Enables the wallpaper window.
    /// </summary>
    public void EnableWallpaperWindow(bool value)
    {
        this.WallpapersWindow.SetActive(value);
        if (value)
        {
            // Opening the gallery always starts again from the first background.
            this.CurrentBack = 0;
            this.SetBack();
        }
    }

    /// <summary>
    /// Shows the next background.
    /// </summary>
    public void NextBack()
    {
        // There is no bounds check here. It relies on SetBack disabling the next button at the
        // last index, so the index never goes past the end of Backgrounds.
        this.CurrentBack++;
        this.SetBack();
    }

    /// <summary>
    /// Shows the previous background.
    /// </summary>
    public void PreviousBack()
    {
        // This relies on SetBack disabling the previous button at index 0, so the index never goes
        // below zero.
        this.CurrentBack--;
        this.SetBack();
    }

    /// <summary>
    /// Sets the background.
    /// </summary>
    public void SetBack()
    {
        // With no player profile, nothing is refreshed and the window keeps whatever it showed
        // before.
        if (PlayerController.Instance.Players.Count > 0)
        {
            // Each background unlocks at 30 completed levels times its index. For example, index 2
            // needs 60, and index 0 is always open because the level count is at least 0.
            if (PlayerController.Instance.GetMaxCompleteLevelInt() >= this.CurrentBack * 30)
            {
                this.LockBackgroundObject.SetActive(false);
                this.SetWallpaperButton.SetActive(true);
            }
            else
            {
                this.LockBackgroundObject.SetActive(true);
                this.SetWallpaperButton.SetActive(false);
            }
            // Locked backgrounds are still shown under the lock overlay, and only the
            // set-wallpaper button is hidden.
            this.BackgroundImage.sprite = this.Backgrounds[this.CurrentBack];
            if (this.CurrentBack == 0)
            {
                this.PreviousButton.Disabled();
            }
            else
            {
                this.PreviousButton.Enabled();
            }

            // With a single background, both the previous and next buttons end up disabled.
            if (this.CurrentBack == this.Backgrounds.Count - 1)
            {
                this.NextButton.Disabled();
            }
            else
            {
                this.NextButton.Enabled();
            }
        }
    }

    /// <summary>
    /// Sets the wallpaper.
    /// </summary>
    public void SetWallpaper()
    {
        // Always uses the stretched style.
        this.Set(this.CurrentBack, Style.Stretched);
    }

    /// <summary>
    /// Sets the wallpaper on macOS.
    /// </summary>
    /// <returns>Wallpaper coroutine.</returns>
    /// <param name="command">Script command.</param>
    private IEnumerator SetWallpaperOnMac(string command)
    {
        // Full screen is turned off while the script runs and then put back to its earlier state
        // afterwards.
        var tempFullScreenState = Screen.fullScreen;
        Screen.fullScreen = false;
        // Half-second waits give the window mode time to change before and after the osascript
        // process starts. The process is not awaited, and its output is not read.
        yield return new WaitForSeconds(0.5f);
        var process = new Process
        {
            StartInfo = new ProcessStartInfo
            {
                FileName = "osascript",
                Arguments = string.Format("-e '{0}'", command),
                UseShellExecute = false,
                RedirectStandardOutput = true
            }
        };
        process.Start();
        yield return new WaitForSeconds(0.5f);
        Screen.fullScreen = tempFullScreenState;
        yield return null;
    }
}
