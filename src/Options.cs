using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class that is responsible for the game settings.
/// </summary>
public class Options : MonoBehaviour
{
    /// <summary>
    /// Private field to indicate <see cref="Options"/> instance.
    /// </summary>
    private static Options instance;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private GameObject optionsWindow;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private GameObject authorsWindow;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private GameObject difficultyWindow;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private float musicVolume;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private float soundVolume;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private bool enableFullScreen;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private bool enableGameCursor;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private Difficulty difficultyMode;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private Slider musicSlider;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private Slider soundSlider;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private Toggle fullScreenToggle;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private Toggle gameCursorToggle;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private Toggle casualModeToggle;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private Toggle advancedModeToggle;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI difficultyDiscriptionText;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private int textureSelect;

    /// <summary>
    /// Private field for settings from <see cref="Inspector"/>
    /// </summary>
    [SerializeField]
    private List<GameObject> cellTexturesCheckmarks;

    /// <summary>
    /// Gets or sets the instance.
    /// </summary>
    /// <value>
    /// Options.
    /// </value>
    public static Options Instance
    {
        get => instance;
        set => instance = value;
    }

    /// <summary>
    /// Gets or sets the options window.
    /// </summary>
    /// <value>
    /// GameObject.
    /// </value>
    public GameObject OptionsWindow
    {
        get => this.optionsWindow;
        set => this.optionsWindow = value;
    }

    /// <summary>
    /// Gets or sets the authors window.
    /// </summary>
    /// <value>
    /// GameObject.
    /// </value>
    public GameObject AuthorsWindow
    {
        get => this.authorsWindow;
        set => this.authorsWindow = value;
    }

    /// <summary>
    /// Gets or sets the difficulty window.
    /// </summary>
    /// <value>
    /// GameObject.
    /// </value>
    public GameObject DifficultyWindow
    {
        get => this.difficultyWindow;
        set => this.difficultyWindow = value;
    }

    /// <summary>
    /// Gets or sets the music volume.
    /// </summary>
    /// <value>
    /// Float.
    /// </value>
    public float MusicVolume
    {
        get => this.musicVolume;
        set => this.musicVolume = value;
    }

    /// <summary>
    /// Gets or sets the sound volume.
    /// </summary>
    /// <value>
    /// Float.
    /// </value>
    public float SoundVolume
    {
        get => this.soundVolume;
        set => this.soundVolume = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="Options"/> enable full screen.
    /// </summary>
    /// <value>
    ///   <c>true</c> if enable full screen; otherwise, <c>false</c>.
    /// </value>
    public bool EnableFullScreen
    {
        get => this.enableFullScreen;
        set
        {
            this.enableFullScreen = value;
            // Every change forces the resolution to 1366x768, whatever the current screen mode is.
            Screen.SetResolution(1366, 768, value);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="Options"/> enable game cursor.
    /// </summary>
    /// <value>
    ///   <c>true</c> if enable game cursor; otherwise, <c>false</c>.
    /// </value>
    public bool EnableGameCursor
    {
        get => this.enableGameCursor;
        set
        {
            this.enableGameCursor = value;
            if (value)
            {
                // The cursor texture is loaded from a Resources asset named "Cursor", with the
                // hotspot at its top-left corner. ForceSoftware draws it in software.
                Cursor.SetCursor((Texture2D)Resources.Load("Cursor"), Vector2.zero, CursorMode.ForceSoftware);
            }
            else
            {
                // A null texture puts back the system cursor.
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            }
        }
            
    }

    /// <summary>
    /// Gets or sets the difficulty mode.
    /// </summary>
    /// <value>
    /// Difficulty.
    /// </value>
    public Difficulty DifficultyMode
    {
        get => this.difficultyMode;
        set => this.difficultyMode = value;
    }

    /// <summary>
    /// Gets or sets the music slider.
    /// </summary>
    /// <value>
    /// Slider.
    /// </value>
    public Slider MusicSlider
    {
        get => this.musicSlider;
        set => this.musicSlider = value;
    }

    /// <summary>
    /// Gets or sets the sound slider.
    /// </summary>
    /// <value>
    /// Slider.
    /// </value>
    public Slider SoundSlider
    {
        get => this.soundSlider;
        set => this.soundSlider = value;
    }

    /// <summary>
    /// Gets or sets the full screen toggle.
    /// </summary>
    /// <value>
    /// Toggle.
    /// </value>
    public Toggle FullScreenToggle
    {
        get => this.fullScreenToggle;
        set => this.fullScreenToggle = value;
    }

    /// <summary>
    /// Gets or sets the game cursor toggle.
    /// </summary>
    /// <value>
    /// Toggle.
    /// </value>
    public Toggle GameCursorToggle
    {
        get => this.gameCursorToggle;
        set => this.gameCursorToggle = value;
    }

    /// <summary>
    /// Gets or sets the casual mode toggle.
    /// </summary>
    /// <value>
    /// Toggle.
    /// </value>
    public Toggle CasualModeToggle
    {
        get => this.casualModeToggle;
        set => this.casualModeToggle = value;
    }

    /// <summary>
    /// Gets or sets the advanced mode toggle.
    /// </summary>
    /// <value>
    /// Toggle.
    /// </value>
    public Toggle AdvancedModeToggle
    {
        get => this.advancedModeToggle;
        set => this.advancedModeToggle = value;
    }

    /// <summary>
    /// Gets or sets the difficulty description text.
    /// </summary>
    /// <value>
    /// TextMeshProUGUI.
    /// </value>
    public TextMeshProUGUI DifficultyDescriptionText
    {
        get => this.difficultyDiscriptionText;
        set => this.difficultyDiscriptionText = value;
    }

    /// <summary>
    /// Gets or sets the texture select.
    /// </summary>
    /// <value>
    /// Int.
    /// </value>
    public int TextureSelect
    {
        get => this.textureSelect;
        set => this.textureSelect = value;
    }

    /// <summary>
    /// Gets or sets the cell textures checkmarks.
    /// </summary>
    /// <value>
    /// The cell textures checkmarks list of GameObject.
    /// </value>
    public List<GameObject> CellTexturesCheckmarks
    {
        get => this.cellTexturesCheckmarks;
        set => this.cellTexturesCheckmarks = value;
    }

    /// <summary>
    /// Keeps this instance across scene loads.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        // Survives scene loads so there is only one options object. A second copy in a later scene
        // would replace Instance.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Initializes the options.
    /// </summary>
    public void Initialize()
    {
        // With no saved player, the defaults below are used: half volume, full screen, the custom
        // cursor, no difficulty and texture 0.
        if (PlayerController.Instance.Players.Count > 0)
        {
            // The sliders run on a 0-10 scale while the stored volumes are 0-1, so 0.5 shows as 5.
            // Setting a slider value can fire its change handler, which writes the value straight
            // back.
            this.MusicSlider.value = PlayerController.Instance.CurrentPlayerData.MusicVolume * 10;
            this.SoundSlider.value = PlayerController.Instance.CurrentPlayerData.SoundVolume * 10;
            this.FullScreenToggle.isOn = PlayerController.Instance.CurrentPlayerData.IsFullscreen;
            this.GameCursorToggle.isOn = PlayerController.Instance.CurrentPlayerData.IsCustomCursor;
            this.MusicVolume = PlayerController.Instance.CurrentPlayerData.MusicVolume;
            this.SoundVolume = PlayerController.Instance.CurrentPlayerData.SoundVolume;
            this.EnableFullScreen = PlayerController.Instance.CurrentPlayerData.IsFullscreen;
            this.EnableGameCursor = PlayerController.Instance.CurrentPlayerData.IsCustomCursor;
            this.DifficultyMode = PlayerController.Instance.CurrentPlayerData.DifficultyMode;
            // Writes the index into the current player data and plays a click. The index must be a
            // valid position in CellTexturesCheckmarks.
            this.SelectTexture(PlayerController.Instance.CurrentPlayerData.SelectedTextureIndex);
            switch (this.DifficultyMode)
            {
                case Difficulty.Casual:
                    {
                        this.CasualModeToggle.isOn = true;
                        this.AdvancedModeToggle.isOn = false;
                        break;
                    }
                case Difficulty.Advenced:
                    {
                        this.CasualModeToggle.isOn = false;
                        this.AdvancedModeToggle.isOn = true;
                        break;
                    }
                // Any value that is not recognised falls back to None, with both toggles off.
                case Difficulty.None:
                default:
                    {
                        this.CasualModeToggle.SetIsOnWithoutNotify(false);
                        this.AdvancedModeToggle.SetIsOnWithoutNotify(false);
                        this.DifficultyMode = Difficulty.None;
                        break;
                    }
            }
        }
        else
        {
            this.MusicSlider.value = 5;
            this.SoundSlider.value = 5;
            this.FullScreenToggle.isOn = true;
            this.GameCursorToggle.isOn = true;
            this.MusicVolume = 0.5f;
            this.SoundVolume = 0.5f;
            this.EnableFullScreen = true;
            this.EnableGameCursor = true;
            // DifficultyMode is always None here, so only the default branch below runs.
            this.DifficultyMode = Difficulty.None;
            this.SelectTexture(0);
            switch (this.DifficultyMode)
            {
                case Difficulty.Casual:
                    {
                        this.CasualModeToggle.isOn = true;
                        this.AdvancedModeToggle.isOn = false;
                        break;
                    }
                case Difficulty.Advenced:
                    {
                        this.CasualModeToggle.isOn = false;
                        this.AdvancedModeToggle.isOn = true;
                        break;
                    }
                case Difficulty.None:
                default:
                    {
                        this.CasualModeToggle.isOn = false;
                        this.AdvancedModeToggle.isOn = false;
                        this.DifficultyMode = Difficulty.None;
                        break;
                    }
            }
        }

        // Tells the loader the options are ready. This runs only after all the toggles and sliders
        // have been set.
        LoaderController.Instance.OptionsReady = true;
    }

    public void Reset()
    {
        this.MusicSlider.value = PlayerController.Instance.CurrentPlayerData.MusicVolume * 10;
        this.SoundSlider.value = PlayerController.Instance.CurrentPlayerData.SoundVolume * 10;
        // Setting the toggle may fire FullScreenValueChange, which also sets the screen mode.
        this.FullScreenToggle.isOn = PlayerController.Instance.CurrentPlayerData.IsFullscreen;
        this.GameCursorToggle.isOn = PlayerController.Instance.CurrentPlayerData.IsCustomCursor;
        this.MusicVolume = PlayerController.Instance.CurrentPlayerData.MusicVolume;
        this.SoundVolume = PlayerController.Instance.CurrentPlayerData.SoundVolume;
        this.EnableFullScreen = PlayerController.Instance.CurrentPlayerData.IsFullscreen;
        this.EnableGameCursor = PlayerController.Instance.CurrentPlayerData.IsCustomCursor;
        this.DifficultyMode = PlayerController.Instance.CurrentPlayerData.DifficultyMode;
        this.SelectTexture(PlayerController.Instance.CurrentPlayerData.SelectedTextureIndex);
        switch (this.DifficultyMode)
        {
            case Difficulty.Casual:
                {
                    this.CasualModeToggle.isOn = true;
                    this.AdvancedModeToggle.isOn = false;
                    break;
                }
            case Difficulty.Advenced:
                {
                    this.CasualModeToggle.isOn = false;
                    this.AdvancedModeToggle.isOn = true;
                    break;
                }
            case Difficulty.None:
            default:
                {
                    this.CasualModeToggle.SetIsOnWithoutNotify(false);
                    this.AdvancedModeToggle.SetIsOnWithoutNotify(false);
                    this.DifficultyMode = Difficulty.None;
                    break;
                }
        }
    }

    /// <summary>
    /// Stores the music volume from its slider.
    /// </summary>
    /// <param name="value">Value.</param>
    public void MusicValueChange(float value)
    {
        // Converts the 0-10 slider value to 0-1. For example, a slider at 7 gives 0.7. The value
        // is stored in both places before the audio is refreshed.
        this.MusicVolume = value / 10f;
        PlayerController.Instance.CurrentPlayerData.MusicVolume = value / 10f;
        AudioController.Refresh();
    }

    /// <summary>
    /// Stores the sound volume from its slider.
    /// </summary>
    /// <param name="value">Value.</param>
    public void SoundValueChange(float value)
    {
        this.SoundVolume = value/10f;
        PlayerController.Instance.CurrentPlayerData.SoundVolume = value / 10f;
        AudioController.Refresh();
    }

    /// <summary>
    /// Applies the full screen toggle.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void FullScreenValueChange(bool value)
    {
        // The player data is not written here. Update notices the screen mode change and saves it.
        this.EnableFullScreen = value;
        AudioController.PlaySound(AudioKey.Click);
    }

    public void GameCursorValueChange(bool value)
    {
        this.EnableGameCursor = value;
        PlayerController.Instance.CurrentPlayerData.IsCustomCursor = value;
        AudioController.PlaySound(AudioKey.Click);
    }

    /// <summary>
    /// Applies the casual mode toggle.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void CasualModeValueChange(bool value)
    {
        if (value)
        {
            this.DifficultyMode = Difficulty.Casual;
            this.DifficultyDescriptionText.text = Localizator.GetText("options_casual_discription_txt");
            PlayerController.Instance.CurrentPlayerData.DifficultyMode = Difficulty.Casual;
            AudioController.PlaySound(AudioKey.Click);
            if (GameplayController.Instance != null)
            {
                GameplayController.Instance.CheckNumbers();
            }
        }
        // Keeps the two toggles mutually exclusive. The other toggle's handler runs in turn and
        // flips this one, with no loop because each side only sets the opposite value.
        this.AdvancedModeToggle.isOn = !value;
    }

    /// <summary>
    /// Applies the advanced mode toggle.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void AdvancedModeValueChange(bool value)
    {
        if (value)
        {
            this.DifficultyMode = Difficulty.Advenced;
            this.DifficultyDescriptionText.text = Localizator.GetText("options_advanced_discription_txt");
            PlayerController.Instance.CurrentPlayerData.DifficultyMode = Difficulty.Advenced;
            AudioController.PlaySound(AudioKey.Click);
            if (GameplayController.Instance != null)
            {
                GameplayController.Instance.CheckNumbers();
            }
        }
        this.CasualModeToggle.isOn = !value;
    }

    /// <summary>
    /// Selects the cell texture.
    /// </summary>
    /// <param name="value">Value.</param>
    public void SelectTexture(int value)
    {
        for (int i = 0; i < this.CellTexturesCheckmarks.Count; i++)
        {
            // Clears every checkmark first so only the selected one stays visible.
            this.CellTexturesCheckmarks[i].SetActive(false);
        }
        this.TextureSelect = value;
        PlayerController.Instance.CurrentPlayerData.SelectedTextureIndex = value;
        this.CellTexturesCheckmarks[value].SetActive(true);
        AudioController.PlaySound(AudioKey.Click);
        try
        {
            // Only applied while gameplay is active. Any exception from the texture update is
            // swallowed.
            if (GameplayController.Instance != null)
            {
                GameplayController.Instance.SetCellTexture();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Plays the click sound.
    /// </summary>
    public void PlaySound()
    {
        AudioController.PlaySound(AudioKey.Click);
    }

    /// <summary>
    /// Enables the options window.
    /// </summary>
    public void EnableOptionsWindow(bool value)
    {
        this.OptionsWindow.SetActive(value);
        if (!value)
        {
            // Closing the window saves the player data and refreshes the audio.
            PlayerController.Instance.SaveData();
            AudioController.Refresh();
        }
        else
        {
            // Reads the real screen state when the window opens, because it may have been changed
            // outside the toggle. This also reapplies the fixed resolution.
            this.EnableFullScreen = Screen.fullScreen;
            this.FullScreenToggle.isOn = Screen.fullScreen;
        }
    }

    /// <summary>
    /// Enables the authors window.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void EnableAuthorsWindow(bool value)
    {
        this.AuthorsWindow.SetActive(value);
    }

    /// <summary>
    /// Enables the Difficulty window.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void EnableDifficultyWindow(bool value)
    {
        if (value)
        {
            if (this.DifficultyMode == Difficulty.None)
            {
                // With no difficulty chosen yet, turning this toggle on goes through
                // CasualModeValueChange. That sets Casual, its description text and the saved
                // mode.
                this.CasualModeToggle.isOn = true;
            }
            else if (this.DifficultyMode == Difficulty.Casual)
            {
                this.DifficultyDescriptionText.text = Localizator.GetText("options_casual_discription_txt");
            }
            else if (this.DifficultyMode == Difficulty.Advenced)
            {
                this.DifficultyDescriptionText.text = Localizator.GetText("options_advanced_discription_txt");
            }
        }
        this.DifficultyWindow.SetActive(value);
    }

    private void Update()
    {
        // Runs every frame and saves only when the actual screen mode differs from the stored one.
        // So the save happens once per change, including changes made outside the options window.
        if (Screen.fullScreen != PlayerController.Instance.CurrentPlayerData.IsFullscreen)
        {
            if (this.OptionsWindow.activeInHierarchy)
            {
                this.FullScreenToggle.isOn = Screen.fullScreen;
            }
            PlayerController.Instance.CurrentPlayerData.IsFullscreen = Screen.fullScreen;
            PlayerController.Instance.SaveData();
        }
    }
}
