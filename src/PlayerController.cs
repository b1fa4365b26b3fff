/*
 * Keeps every player profile as a PlayerData list, stores it as JSON in a file named Players under
 * Application.persistentDataPath, and drives the windows for listing, creating and deleting
 * profiles. Awake registers the singleton and keeps it across scenes. Initialize must follow, once
 * LoaderController.Instance exists, to load the file and report readiness. One profile is flagged
 * IsSelected and held as CurrentPlayerData, the same object as its list entry, so the state
 * setters edit it in place and save the whole list straight away. UI slots are matched to profiles
 * by list position and by displayed name.
 */
using Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.IO;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//Этот класс содержит весь объём информации, который загружается/сохраняется в файл игроков
public class PlayerController : MonoBehaviour
{
    //Singleton
    private static PlayerController instance;

    /// <summary>
    /// LoadData replaces this list with the one read from disk. Its order decides which slot of
    /// playersButtons, playersNamesTexts and playersBorders shows each profile.
    /// </summary>
    [Space]
    [Header("Players Data")]
    [SerializeField]
    private List<PlayerData> players;
    [Space]
    [SerializeField]
    private PlayerData defaultPlayerData;
    /// <summary>
    /// Points at an element of players rather than a copy, so edits through it reach the list that
    /// SaveData writes.
    /// </summary>
    [Space]
    [SerializeField]
    private PlayerData currentPlayerData;

    [Space]
    [Header("Static Components")]
    [SerializeField]
    private GameObject playersWindow;
    [Space]
    [SerializeField]
    private ButtonState playerCreateButton;
    [Space]
    [SerializeField]
    private ButtonState playerDeleteButton;
    [Space]
    [SerializeField]
    private List<GameObject> playersButtons;
    /// <summary>
    /// Must have at least as many entries as there are profiles and as playersBorders has, because
    /// ResetPlayersButtons and MarkSelectPlayer index it with their loop counters.
    /// </summary>
    [Space]
    [SerializeField]
    private List<TMP_Text> playersNamesTexts;
    [Space]
    [SerializeField]
    private List<Image> playersBorders;
    [Space]
    [SerializeField]
    private Sprite selectBorder;
    [SerializeField]
    private Sprite normalBorder;

    [Space]
    [SerializeField]
    private GameObject createPlayerWindow;
    [SerializeField]
    private InputField playerNameInputField;
    [SerializeField]
    private ButtonState playerCreateWindowButton;
    [SerializeField]
    private ButtonState playerCancelCreateWindowButton;
    /// <summary>
    /// Made visible when the typed name matches an existing profile, and hidden otherwise.
    /// </summary>
    [SerializeField]
    private GameObject existPlayerTextObject;

    [Space]
    [SerializeField]
    private GameObject deletePlayerWindow;

    public static PlayerController Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }
    public List<PlayerData> Players
    {
        get
        {
            return players;
        }
        set
        {
            players = value;
        }
    }
    public PlayerData DefaultPlayerData
    {
        get
        {
            return defaultPlayerData;
        }
        set
        {
            defaultPlayerData = value;
        }
    }
    public PlayerData CurrentPlayerData
    {
        get
        {
            return currentPlayerData;
        }
        set
        {
            currentPlayerData = value;
        }
    }
    public GameObject PlayersWindow
    {
        get
        {
            return playersWindow;
        }
        set
        {
            playersWindow = value;
        }
    }
    public ButtonState PlayerCreateButton
    {
        get
        {
            return playerCreateButton;
        }
        set
        {
            playerCreateButton = value;
        }
    }
    public ButtonState PlayerDeleteButton
    {
        get
        {
            return playerDeleteButton;
        }
        set
        {
            playerDeleteButton = value;
        }
    }
    public List<GameObject> PlayersButtons
    {
        get
        {
            return playersButtons;
        }
        set
        {
            playersButtons = value;
        }
    }
    public List<TMP_Text> PlayersNamesTexts
    {
        get
        {
            return playersNamesTexts;
        }
        set
        {
            playersNamesTexts = value;
        }
    }
    public List<Image> PlayersBorders
    {
        get
        {
            return playersBorders;
        }
        set
        {
            playersBorders = value;
        }
    }
    public Sprite SelectBorder
    {
        get
        {
            return selectBorder;
        }
        set
        {
            selectBorder = value;
        }
    }
    public Sprite NormalBorder
    {
        get
        {
            return normalBorder;
        }
        set
        {
            normalBorder = value;
        }
    }
    public GameObject CreatePlayerWindow
    {
        get
        {
            return createPlayerWindow;
        }
        set
        {
            createPlayerWindow = value;
        }
    }
    public InputField PlayerNameInputField
    {
        get
        {
            return playerNameInputField;
        }
        set
        {
            playerNameInputField = value;
        }
    }
    public ButtonState PlayerCreateWindowButton
    {
        get
        {
            return playerCreateWindowButton;
        }
        set
        {
            playerCreateWindowButton = value;
        }
    }
    public ButtonState PlayerCancelCreateWindowButton
    {
        get
        {
            return playerCancelCreateWindowButton;
        }
        set
        {
            playerCancelCreateWindowButton = value;
        }
    }
    public GameObject ExistPlayerTextObject
    {
        get
        {
            return existPlayerTextObject;
        }
        set
        {
            existPlayerTextObject = value;
        }
    }
    public GameObject DeletePlayerWindow
    {
        get
        {
            return deletePlayerWindow;
        }
        set
        {
            deletePlayerWindow = value;
        }
    }

    void Awake()
    {
        // Each instance that wakes overwrites Instance, and DontDestroyOnLoad keeps this object
        // and its loaded profiles alive across scene changes.
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Initialize()
    {
        // With no file, or with a file holding no profiles, the handler waits for the Title scene
        // and then opens the create window. Without a file, the list keeps whatever the inspector
        // serialized.
        if (File.Exists(Application.persistentDataPath + "/Players"))
        {
            LoadData();

            if (Players.Count <= 0)
                SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else
            SceneManager.sceneLoaded += OnSceneLoaded;

        ResetWindowButtonsState();

        // Set last, after the profiles and the window buttons are ready.
        LoaderController.Instance.PlayerReady = true;
    }

    public void ResetWindowButtonsState()
    {
        // Uses the same rules as the end of ResetPlayersButtons. With 4 slots and 4 profiles,
        // creating is disabled; with a single profile, deleting is disabled, so the last profile
        // cannot be removed through this button.
        if (Players.Count >= PlayersButtons.Count)
            PlayerCreateButton.Disabled();
        else
            PlayerCreateButton.Enabled();

        if (Players.Count <= 1)
            PlayerDeleteButton.Disabled();
        else
            PlayerDeleteButton.Enabled();
    }

    //Загружает массив игроков из файла в папке данных приложения
    public void LoadData()
    {
        // Unlike SaveData, this has no try/catch, so a missing or malformed file throws to the
        // caller; Initialize checks that the file exists first.
        DataContractJsonSerializer formatter = new DataContractJsonSerializer(typeof(List<PlayerData>));
        using (FileStream file = new FileStream(Application.persistentDataPath + "/Players", FileMode.Open, FileAccess.Read))
        {
            Players = (List<PlayerData>)formatter.ReadObject(file);
        }

        // The first profile flagged IsSelected becomes current; if none is flagged,
        // CurrentPlayerData keeps its previous value.
        for (int i = 0; i < Players.Count; i++)
        {
            if (Players[i].IsSelected)
            {
                CurrentPlayerData = Players[i];

                break;
            }
        }
    }

    //Сохраняет массив игроков в файл в папке данных приложения
    public void SaveData()
    {
        try
        {
            DataContractJsonSerializer formatter = new DataContractJsonSerializer(typeof(List<PlayerData>));

            // FileMode.Create truncates any existing file, so each call rewrites the entire list
            // rather than appending.
            using (FileStream file = new FileStream(Application.persistentDataPath + "/Players", FileMode.Create, FileAccess.Write))
            {
                formatter.WriteObject(file, Players);
            }
        }
        catch (Exception error)
        {
            // Failures are only logged, so the in-memory profiles can then differ from the file
            // until a later save succeeds.
            Debug.LogError(error.Message);
        }
    }

    //Создать игрока
    public void CreatePlayer(string name)
    {
        // Only duplicates are refused here, compared trimmed and case-insensitively. The
        // special-character rule lives in PlayerNameInputFieldChange and only affects the create
        // button.
        if(!ContainsPlayer(name))
        {
            PlayerData newPlayerData = new PlayerData();

            newPlayerData.Name = name;
            newPlayerData.IsSelected = true;

            // Builds Game.WorldsCount worlds of Game.LevelsInWorldCount levels with 1-based ids.
            // Only world 1 and its level 1 start open; for example, 3 worlds of 4 levels give 12
            // levels with just one open.
            for (int i = 0; i < Game.WorldsCount; i++)
            {
                List<LevelData> levelsData = new List<LevelData>();

                for (int j = 0; j < Game.LevelsInWorldCount; j++)
                {
                    if (i == 0 && j == 0)
                        levelsData.Add(new LevelData(j + 1, true, false, 0));
                    else
                        levelsData.Add(new LevelData(j + 1, false, false, 0));
                }

                newPlayerData.WorldsData.Add(new WorldData(i + 1, i == 0 ? true : false, levelsData));
            }

            newPlayerData.MusicVolume = 0.5f;
            newPlayerData.SoundVolume = 0.5f;
            newPlayerData.IsFullscreen = true;
            newPlayerData.IsCustomCursor = true;
            newPlayerData.DifficultyMode = Difficulty.None;
            newPlayerData.SelectedTextureIndex = 0;
            newPlayerData.CurrentWorld = 1;
            newPlayerData.CurrentLevel = 1;
            newPlayerData.IsTutorialActive = true;
            newPlayerData.CurrencyQuantity = 0;

            // Each achievement list gets ids 1 to its count, all unachieved, so later lookups by
            // id find the entry at list position plus one.
            for (int i = 0; i < Game.ComicsCount; i++)
                newPlayerData.ComicsStates.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.DialogsCount; i++)
                newPlayerData.DialogsShowedStates.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.PrecastObjectsCount; i++)
                newPlayerData.PrecastObjectsStates.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.PrecastObjectsPartsCount; i++)
                newPlayerData.PrecastObjectsPartsStates.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.OtherEventsCount; i++)
                newPlayerData.OtherEvents.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.TutorialStatesCount; i++)
                newPlayerData.TutorialStates.Add(new AchievedObject(i + 1, false));

            Players.Add(newPlayerData);
            // The new profile passed ContainsPlayer, so the exact-name match in SelectPlayer can
            // only hit it. SelectPlayer also clears the other profiles' IsSelected flags and makes
            // this profile current.
            SelectPlayer(name);
            
            SaveData();
            ResetPlayersButtons();
        }
    }
    public void CreatePlayer()
    {
        // Builds the same profile as CreatePlayer(string), with three differences: it takes the
        // name from the input field, switches the screen to fullscreen at once, and closes the
        // create window afterwards. A profile field added to one builder belongs in both.
        string name = PlayerNameInputField.text;

        if (!ContainsPlayer(name))
        {
            PlayerData newPlayerData = new PlayerData();

            newPlayerData.Name = name;
            newPlayerData.IsSelected = true;

            for (int i = 0; i < Game.WorldsCount; i++)
            {
                List<LevelData> levelsData = new List<LevelData>();

                for (int j = 0; j < Game.LevelsInWorldCount; j++)
                {
                    if (i == 0 && j == 0)
                        levelsData.Add(new LevelData(j + 1, true, false, 0));
                    else
                        levelsData.Add(new LevelData(j + 1, false, false, 0));
                }

                newPlayerData.WorldsData.Add(new WorldData(i + 1, i == 0 ? true : false, levelsData));
            }

            newPlayerData.MusicVolume = 0.5f;
            newPlayerData.SoundVolume = 0.5f;
            newPlayerData.IsFullscreen = true; Screen.fullScreen = true;
            newPlayerData.IsCustomCursor = true;
            newPlayerData.DifficultyMode = Difficulty.None;
            newPlayerData.SelectedTextureIndex = 0;
            newPlayerData.CurrentWorld = 1;
            newPlayerData.CurrentLevel = 1;
            newPlayerData.IsTutorialActive = true;
            newPlayerData.CurrencyQuantity = 0;

            for (int i = 0; i < Game.ComicsCount; i++)
                newPlayerData.ComicsStates.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.DialogsCount; i++)
                newPlayerData.DialogsShowedStates.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.PrecastObjectsCount; i++)
                newPlayerData.PrecastObjectsStates.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.PrecastObjectsPartsCount; i++)
                newPlayerData.PrecastObjectsPartsStates.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.OtherEventsCount; i++)
                newPlayerData.OtherEvents.Add(new AchievedObject(i + 1, false));

            for (int i = 0; i < Game.TutorialStatesCount; i++)
                newPlayerData.TutorialStates.Add(new AchievedObject(i + 1, false));

            Players.Add(newPlayerData);
            SelectPlayer(name);

            SaveData();
            ResetPlayersButtons();

            // Reached only when the name was new; with a duplicate, nothing happens and the window
            // stays open.
            EnableCreatePlayerWindow(false);
        }
    }

    //Удалить игрока
    public void DeletePlayer()
    {
        // Removal is by reference, so it drops exactly the selected profile even if another entry
        // has an equal name.
        Players.Remove(CurrentPlayerData);
        
        // If profiles remain, the first one is selected, which also saves. If none remain, the
        // create window opens with its cancel button disabled.
        if (Players.Count > 0)
            SelectPlayer(Players[0].Name);
        else
            EnableCreatePlayerWindow(true);

        ResetPlayersButtons();

        EnableDeletePlayerWindow(false);
    }

    //Переключиться на определённого игрока из списка
    public void SelectPlayer(string name)
    {
        // Every profile whose name equals the argument exactly is flagged and the others are
        // cleared. With no match, all flags are cleared and CurrentPlayerData is left unchanged.
        for (int i = 0; i < Players.Count; i++)
        {
            if (Players[i].Name == name)
            {
                Players[i].IsSelected = true;
                CurrentPlayerData = Players[i];
            }
            else
                Players[i].IsSelected = false;
        }

        SaveData();
        ResetPlayersButtons();

        // Options.Instance is used without a null check and must exist; TitleController.Instance
        // may be null and is checked.
        Options.Instance.Reset();

        if (TitleController.Instance != null)
            TitleController.Instance.ResetWelcomeText();
    }
    public void SelectPlayer(int index)
    {
        try
        {
            // Flags are cleared before the index is used, so an index outside 0 to Count-1 throws
            // after clearing. The empty catch discards the exception, leaving no profile flagged,
            // CurrentPlayerData unchanged and nothing saved.
            for (int i = 0; i < Players.Count; i++)
                Players[i].IsSelected = false;

            Players[index].IsSelected = true;
            
            CurrentPlayerData = Players[index];



            SaveData();
            ResetPlayersButtons();

            Options.Instance.Reset();

            if (TitleController.Instance != null)
                TitleController.Instance.ResetWelcomeText();
        }
        catch
        {
        }
    }

    //Проверка на существование этого игрока
    public bool ContainsPlayer(string name)
    {
        // Both sides are trimmed and lower-cased, so " Player " matches "player"; a null name
        // throws.
        for (int i = 0; i < Players.Count; i++)
            if (Players[i].Name.Trim().ToLower() == name.Trim().ToLower())
                return true;

        return false;
    }

    //Проверка на наличие специальных символов
    private bool ContainsSpecialChars(string value)
    {
        // The set includes the space character, so any name containing a space counts as having a
        // special character, for example "New Player".
        var specialChars = "%!@#$%^&*()?/>.<,:;'\\|}]{[_~`+=-\" ".ToCharArray();

        // Any with value.Contains tests each listed character against the string and stops at the
        // first one found.
        return specialChars.Any(value.Contains);
    }

    /// <summary>
    /// Handles edits of the name field. A duplicate shows the warning and blocks creation.
    /// Otherwise the warning hides, and the button is enabled unless the name is empty, a single
    /// space, or contains a listed character.
    /// </summary>
    public void PlayerNameInputFieldChange(string value)
    {
        if (!ContainsPlayer(value))
        {
            ExistPlayerTextObject.SetActive(false);

            if (value == "" || value == " " || ContainsSpecialChars(value))
                PlayerCreateWindowButton.Disabled();
            else
                PlayerCreateWindowButton.Enabled();
        }
        else
        {
            ExistPlayerTextObject.SetActive(true);

            PlayerCreateWindowButton.Disabled();
        }
    }

    //Перезаполняет список кнопок игроков
    private void ResetPlayersButtons()
    {
        // All slots are hidden first so that slots left over after a deletion disappear. The first
        // Players.Count slots are then shown with names in list order.
        for (int i = 0; i < PlayersButtons.Count; i++)
            PlayersButtons[i].SetActive(false);

        for (int i = 0; i < Players.Count; i++)
        {
            PlayersButtons[i].SetActive(true);
            PlayersNamesTexts[i].text = Players[i].Name;
        }

        if (Players.Count >= PlayersButtons.Count)
            PlayerCreateButton.Disabled();
        else
            PlayerCreateButton.Enabled();

        if (Players.Count <= 1)
            PlayerDeleteButton.Disabled();
        else
            PlayerDeleteButton.Enabled();

        // Runs after the names are written, because the selection is found by comparing slot text.
        MarkSelectPlayer();
    }

    //Помечает кнопку активного игрока как выделенную
    private void MarkSelectPlayer()
    {
        // Compares every border's slot text with the current profile's name, so CurrentPlayerData
        // must be non-null and playersNamesTexts must be at least as long as playersBorders.
        for (int i = 0; i < PlayersBorders.Count; i++)
            if (PlayersNamesTexts[i].text == CurrentPlayerData.Name)
                PlayersBorders[i].sprite = SelectBorder;
            else
                PlayersBorders[i].sprite = NormalBorder;
    }

    //Список игроков
    public void EnablePlayersWindow(bool value)
    {
        PlayersWindow.SetActive(value);

        // Slots are refreshed only on opening; closing just hides the window.
        if (value)
            ResetPlayersButtons();
    }

    //Окно создания нового игрока
    #region create_player_window
    private IEnumerator InitializePlayerCreateDefaultName()
    {
        PlayerNameInputField.text = "";
        PlayerNameInputField.ActivateInputField();

        // The default name is set one frame after the field is cleared and activated.
        yield return null;

        PlayerNameInputField.text = Localizator.GetText("profile_default_name");
        // Puts the caret after the last character, for example at 6 for a six-character name.
        PlayerNameInputField.caretPosition = PlayerNameInputField.text.Length;
    }
    public void EnableCreatePlayerWindow(bool value)
    {
        CreatePlayerWindow.SetActive(value);

        // Started on every call, including when hiding. StartCoroutine runs the coroutine up to
        // its first yield at once, so the check below sees the empty text it set, not the
        // localized default that arrives a frame later.
        StartCoroutine(InitializePlayerCreateDefaultName());

        if (ContainsPlayer(PlayerNameInputField.text))
        {
            PlayerCreateWindowButton.Disabled();
            ExistPlayerTextObject.SetActive(true);
        }
        else
        {
            PlayerCreateWindowButton.Enabled();
            ExistPlayerTextObject.SetActive(false);
        }

        // With no profiles the cancel button is disabled, so cancelling is not offered until a
        // profile exists.
        if (Players.Count <= 0)
            PlayerCancelCreateWindowButton.Disabled();
        else
            PlayerCancelCreateWindowButton.Enabled();
    }
    #endregion
    
    //Окно удаления игрока
    public void EnableDeletePlayerWindow(bool value)
    {
        DeletePlayerWindow.SetActive(value);
    }

    //Trigger
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Checks the active scene through ScenesController rather than the scene argument. It runs
        // on every load until the Title scene is active, then unsubscribes so the window opens
        // only once.
        if (ScenesController.GetActiveSceneName() == Scenes.Title)
        {
            EnableCreatePlayerWindow(true);

            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }

    //Set
    public void OpenNextLevel()
    {
        // CurrentLevel rises without checking the world's level count. If the new level is closed,
        // it is opened as unpassed with zero stars and SetLevelState saves; otherwise only the
        // raised counter is saved.
        CurrentPlayerData.CurrentLevel++;

        if (!GetLevelState(CurrentPlayerData.CurrentWorld, CurrentPlayerData.CurrentLevel).IsOpen)
            SetLevelState(CurrentPlayerData.CurrentWorld, CurrentPlayerData.CurrentLevel, true, false);
        else
            SaveData();
    }
    public void AddCurrency(int value)
    {
        CurrentPlayerData.CurrencyQuantity += value;
        SaveData();
    }
    public void RemoveCurrency(int value)
    {
        // No bounds are applied, so removing more than is held leaves a negative balance.
        CurrentPlayerData.CurrencyQuantity -= value;
        SaveData();
    }
    public void SetWorldState(int world, bool isOpen)
    {
        // Worlds are found by Id, not by list index; an unknown id changes and saves nothing.
        for (int i = 0; i < CurrentPlayerData.WorldsData.Count; i++)
            if(CurrentPlayerData.WorldsData[i].Id == world)
            {
                CurrentPlayerData.WorldsData[i].IsOpen = isOpen;

                SaveData();
                
                break;
            }
    }
    public void SetOpenWorld(int value)
    {
        // openWorld is created on first use and keeps each world number only once; the file is
        // written only when a new number is added.
        if (CurrentPlayerData.openWorld == null)
            CurrentPlayerData.openWorld = new List<int>();

        if (!CurrentPlayerData.openWorld.Contains(value))
        {
            CurrentPlayerData.openWorld.Add(value);
            SaveData();
        }
    }
    /// <summary>
    /// openWorld can be null in older saved data, so it is checked before use, as in SetOpenWorld.
    /// </summary>
    public bool GetOpenWorld(int value)
    {
        if (CurrentPlayerData.openWorld == null)
            return false;

        return CurrentPlayerData.openWorld.Contains(value);
    }
    public void SetMinigame(bool value)
    {
        CurrentPlayerData.Minigame = value;

        SaveData(); 
    }
    public bool GetMiniGame()
    {
        return CurrentPlayerData.Minigame;
    }
    public void SetLevelState(int world, int level, bool isOpen, bool isPassed)
    {
        for (int i = 0; i < CurrentPlayerData.WorldsData.Count; i++)
            if (CurrentPlayerData.WorldsData[i].Id == world)
            {
                // This overload always stores zero stars, while the five-argument overload passes
                // a star count through; an unknown world id saves nothing.
                CurrentPlayerData.WorldsData[i].SetLevelData(level, isOpen, isPassed, 0);

                SaveData();

                break;
            }
    }
    public void SetLevelState(int world, int level, bool isOpen, bool isPassed, int starsCount)
    {
        for (int i = 0; i < CurrentPlayerData.WorldsData.Count; i++)
            if (CurrentPlayerData.WorldsData[i].Id == world)
            {
                CurrentPlayerData.WorldsData[i].SetLevelData(level, isOpen, isPassed, starsCount);

                SaveData();

                break;
            }
    }
    public void SetDialogsShowedStateWithId(int id, bool value)
    {
        // This setter and the ones below change only the first entry with the given id, save, and
        // stop; an id with no entry changes and saves nothing.
        for (int i = 0; i < CurrentPlayerData.DialogsShowedStates.Count; i++)
            if (CurrentPlayerData.DialogsShowedStates[i].Id == id)
            {
                CurrentPlayerData.DialogsShowedStates[i].Achieved = value;

                SaveData();

                break;
            }
    }
    public void SetComicsState(int id, bool value)
    {
        for (int i = 0; i < CurrentPlayerData.ComicsStates.Count; i++)
            if (CurrentPlayerData.ComicsStates[i].Id == id)
            {
                CurrentPlayerData.ComicsStates[i].Achieved = value;

                SaveData();

                break;
            }
    }
    public void SetPrecastObjectState(int id, bool value)
    {
        for (int i = 0; i < CurrentPlayerData.PrecastObjectsStates.Count; i++)
            if (CurrentPlayerData.PrecastObjectsStates[i].Id == id)
            {
                CurrentPlayerData.PrecastObjectsStates[i].Achieved = value;

                SaveData();

                break;
            }
    }
    public void SetPrecastObjectPartState(int id, bool value)
    {
        for (int i = 0; i < CurrentPlayerData.PrecastObjectsPartsStates.Count; i++)
            if (CurrentPlayerData.PrecastObjectsPartsStates[i].Id == id)
            {
                CurrentPlayerData.PrecastObjectsPartsStates[i].Achieved = value;

                SaveData();

                break;
            }
    }
    public void SetOtherEventState(int id, bool value)
    {
        for (int i = 0; i < CurrentPlayerData.OtherEvents.Count; i++)
            if (CurrentPlayerData.OtherEvents[i].Id == id)
            {
                CurrentPlayerData.OtherEvents[i].Achieved = value;

                SaveData();

                break;
            }
    }
    public void SetTutorialState(int id, bool value)
    {
        for (int i = 0; i < CurrentPlayerData.TutorialStates.Count; i++)
            if (CurrentPlayerData.TutorialStates[i].Id == id)
            {
                CurrentPlayerData.TutorialStates[i].Achieved = value;

                SaveData();

                break;
            }
    }

    //Get
    public WorldData GetMaxOpenWorld()
    {
        // Returns the last open world in list order, not the highest Id, or null when none is
        // open; with worlds 1 and 2 open and world 3 closed, it returns world 2.
        WorldData result = null;

        for (int i = 0; i < CurrentPlayerData.WorldsData.Count; i++)
            if(CurrentPlayerData.WorldsData[i].IsOpen)
                result = CurrentPlayerData.WorldsData[i];

        return result;
    }
    public LevelData GetMaxOpenLevel(int worldID)
    {
        LevelData result = null;

        // The 1-based world id becomes a list index, which assumes worlds are stored in id order
        // as CreatePlayer builds them; an id outside the list returns null.
        worldID--;

        if (worldID < 0 || worldID >= CurrentPlayerData.WorldsData.Count)
            return result;

        for (int i = 0; i < CurrentPlayerData.WorldsData[worldID].LevelsData.Count; i++)
            if (CurrentPlayerData.WorldsData[worldID].LevelsData[i].IsOpen)
                result = CurrentPlayerData.WorldsData[worldID].LevelsData[i];

        return result;
    }
    public LevelData GetMaxOpenLevel()
    {
        LevelData result = null;

        // Scans every world, so the result is the last open level in list order across all worlds,
        // or null.
        for (int i = 0; i < CurrentPlayerData.WorldsData.Count; i++)
            for (int j = 0; j < CurrentPlayerData.WorldsData[i].LevelsData.Count; j++)
                if (CurrentPlayerData.WorldsData[i].LevelsData[j].IsOpen)
                    result = CurrentPlayerData.WorldsData[i].LevelsData[j];

        return result;
    }
    public LevelData GetMaxCompleteLevelInWorld(int worldID)
    {
        LevelData result = null;

        // Here worldID is a 0-based list index with no range check, unlike in
        // GetMaxOpenLevel(int). The scan stops at the first zero-star level: stars 3, 2, 0, 1
        // return the second level, and a first level with no stars returns null.
        for (int i = 0; i < CurrentPlayerData.WorldsData[worldID].LevelsData.Count; i++)
            if (CurrentPlayerData.WorldsData[worldID].LevelsData[i].StarsCount > 0)
                result = CurrentPlayerData.WorldsData[worldID].LevelsData[i];
            else
                return result;

        return result;
    }
    public LevelData GetMaxCompleteLevel()
    {
        // Starts from the first level of the first world, so it never returns null but needs at
        // least one world with one level. The run of starred levels crosses worlds and ends at the
        // first zero-star level anywhere.
        LevelData result = CurrentPlayerData.WorldsData[0].LevelsData[0];

        for (int i = 0; i < CurrentPlayerData.WorldsData.Count; i++)
            for (int j = 0; j < CurrentPlayerData.WorldsData[i].LevelsData.Count; j++)
                if (CurrentPlayerData.WorldsData[i].LevelsData[j].StarsCount > 0)
                    result = CurrentPlayerData.WorldsData[i].LevelsData[j];
                else
                    return result;

        return result;
    }
    public LevelData GetMaxCompleteLevel(WorldData worldData)
    {
        // A closed world yields null. An open world returns the last level of its leading starred
        // run, or its first level if even that has no stars.
        if (worldData.IsOpen)
        {
            LevelData result = worldData.LevelsData[0];

            for (int j = 0; j < worldData.LevelsData.Count; j++)
                if (worldData.LevelsData[j].StarsCount > 0)
                    result = worldData.LevelsData[j];
                else
                    return result;

            return result;
        }
        else
            return null;
    }
    public LevelData GetLevelState(int world, int level)
    {
        // Delegates to WorldData.GetLevelData for the first world with a matching Id, and returns
        // null when no world matches.
        for (int i = 0; i < CurrentPlayerData.WorldsData.Count; i++)
            if (CurrentPlayerData.WorldsData[i].Id == world)
                return CurrentPlayerData.WorldsData[i].GetLevelData(level);

        return null;
    }
    public AchievedObject GetDialogsShowedStateWithId(int id)
    {
        // This lookup and the ones below return the stored object itself, so changes made through
        // it reach the profile but are written only at the next SaveData call.
        for (int i = 0; i < CurrentPlayerData.DialogsShowedStates.Count; i++)
            if (CurrentPlayerData.DialogsShowedStates[i].Id == id)
                return CurrentPlayerData.DialogsShowedStates[i];

        return null;
    }
    public AchievedObject GetComicsState(int id)
    {
        for (int i = 0; i < CurrentPlayerData.ComicsStates.Count; i++)
            if (CurrentPlayerData.ComicsStates[i].Id == id)
                return CurrentPlayerData.ComicsStates[i];

        return null;
    }
    public AchievedObject GetPrecastObjectState(int id)
    {
        for (int i = 0; i < CurrentPlayerData.PrecastObjectsStates.Count; i++)
            if (CurrentPlayerData.PrecastObjectsStates[i].Id == id)
                return CurrentPlayerData.PrecastObjectsStates[i];

        return null;
    }
    public AchievedObject GetPrecastObjectPartState(int id)
    {
        for (int i = 0; i < CurrentPlayerData.PrecastObjectsPartsStates.Count; i++)
            if (CurrentPlayerData.PrecastObjectsPartsStates[i].Id == id)
                return CurrentPlayerData.PrecastObjectsPartsStates[i];

        return null;
    }
    public AchievedObject GetOtherEvent(int id)
    {
        for (int i = 0; i < CurrentPlayerData.OtherEvents.Count; i++)
            if (CurrentPlayerData.OtherEvents[i].Id == id)
                return CurrentPlayerData.OtherEvents[i];

        return null;
    }
    public AchievedObject GetTutorialStates(int id)
    {
        for (int i = 0; i < CurrentPlayerData.TutorialStates.Count; i++)
            if (CurrentPlayerData.TutorialStates[i].Id == id)
                return CurrentPlayerData.TutorialStates[i];

        return null;
    }
    public int GetMaxOpenWorldInt()
    {
        // Returns the 0-based index of the last open world; 0 means either that only the first
        // world is open or that none is.
        int result = 0;

        for (int i = 0; i < CurrentPlayerData.WorldsData.Count; i++)
            if (CurrentPlayerData.WorldsData[i].IsOpen)
                result = i;

        return result;
    }
    public int GetMaxCompleteLevelInt()
    {
        int result = 0;

        // Counts every starred level, not just a leading run, so stars 3, 0, 2 in one world give 2
        // here, while GetMaxCompleteLevel stops at the first level.
        for (int i = 0; i < CurrentPlayerData.WorldsData.Count; i++)
            for (int j = 0; j < CurrentPlayerData.WorldsData[i].LevelsData.Count; j++)
                if (CurrentPlayerData.WorldsData[i].LevelsData[j].StarsCount > 0)
                    result++;

        return result;
    }

    public int GetMaxOpenBack()
    {
        int result = 0;

        // Needs at least one open world, since the result of GetMaxOpenWorld is used without a
        // null check, and that world needs at least Game.LevelsInWorldCount levels.
        WorldData worldData = GetMaxOpenWorld();

        // Gives two values per world: world 3 gives 5 until its last level is passed, and 6 after.
        if (worldData.LevelsData[Game.LevelsInWorldCount - 1].IsPassed)
            result = worldData.Id * 2;
        else
            result = (worldData.Id * 2) - 1;

        return result;
    }

    public int GetCurrentBack()
    {
        int halfOffset;
        // Integer division splits a world's 1-based levels: with 10 levels, levels 1 to 4 give 0
        // and levels 5 to 10 give 1; with 9 levels, levels 1 to 3 give 0.
        if (CurrentPlayerData.CurrentLevel < Game.LevelsInWorldCount / 2)
            halfOffset = 0;
        else
            halfOffset = 1;

        // Equals 2 × CurrentWorld − 1 + halfOffset, the same two-per-world numbering as
        // GetMaxOpenBack; for example, world 3, level 6 of 10 gives 6.
        return CurrentPlayerData.CurrentWorld + halfOffset + (CurrentPlayerData.CurrentWorld - 1);
    }
}
