using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// The first scene: one object kept across scenes with the profiles, options, sound and the loader.
/// </summary>
public static class LoaderScene
{
    public const int TexturesCount = 3;

    public static void Build()
    {
        GameObject loader = Object("Loader");
        Object("Main Camera", loader).Add<Camera>();
        PlayerController players = loader.Add<PlayerController>();
        Options options = loader.Add<Options>();
        AudioController audio = loader.Add<AudioController>();

        GameObject playersWindow = Object("PlayersWindow", loader, false);
        List<GameObject> slots = new List<GameObject>();
        List<TMP_Text> names = new List<TMP_Text>();
        List<Image> borders = new List<Image>();
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            Button slot = Button("PlayerSlot" + (i + 1), playersWindow, () => players.SelectPlayer(index));
            slots.Add(slot.gameObject);
            borders.Add(slot.GetComponent<Image>());
            names.Add(Label("Name", slot.gameObject));
        }
        ButtonState create = StateButton("CreateButton", playersWindow, () => players.EnableCreatePlayerWindow(true));
        ButtonState delete = StateButton("DeleteButton", playersWindow, () => players.EnableDeletePlayerWindow(true));
        StateButton("CloseButton", playersWindow, () => players.EnablePlayersWindow(false));

        GameObject createWindow = Object("CreatePlayerWindow", loader, false);
        InputField nameField = Object("NameField", createWindow).Add<InputField>();
        nameField.onValueChanged.AddListener(players.PlayerNameInputFieldChange);
        ButtonState createPlayer = StateButton("CreateButton", createWindow, players.CreatePlayer);
        ButtonState cancel = StateButton("CancelButton", createWindow, () => players.EnableCreatePlayerWindow(false));
        TMP_Text exists = Label("ExistsText", createWindow, "This name is taken", false);

        GameObject deleteWindow = Object("DeletePlayerWindow", loader, false);
        StateButton("YesButton", deleteWindow, players.DeletePlayer);
        StateButton("NoButton", deleteWindow, () => players.EnableDeletePlayerWindow(false));

        players.With("playersWindow", playersWindow).With("playerCreateButton", create).With("playerDeleteButton", delete)
            .With("playersButtons", slots).With("playersNamesTexts", names).With("playersBorders", borders)
            .With("selectBorder", Sprite("Border selected")).With("normalBorder", Sprite("Border"))
            .With("createPlayerWindow", createWindow).With("playerNameInputField", nameField)
            .With("playerCreateWindowButton", createPlayer).With("playerCancelCreateWindowButton", cancel)
            .With("existPlayerTextObject", exists.gameObject).With("deletePlayerWindow", deleteWindow);

        GameObject optionsWindow = Object("OptionsWindow", loader, false);
        Slider music = Slider("MusicSlider", optionsWindow, options.MusicValueChange);
        Slider sound = Slider("SoundSlider", optionsWindow, options.SoundValueChange);
        Toggle fullScreen = Toggle("FullScreenToggle", optionsWindow, options.FullScreenValueChange);
        Toggle cursor = Toggle("CursorToggle", optionsWindow, options.GameCursorValueChange);
        List<GameObject> checkmarks = new List<GameObject>();
        for (int i = 0; i < TexturesCount; i++)
        {
            int index = i;
            Button texture = Button("Texture" + (i + 1), optionsWindow, () => options.SelectTexture(index));
            checkmarks.Add(Object("Checkmark", texture.gameObject, false));
        }
        StateButton("DifficultyButton", optionsWindow, () => options.EnableDifficultyWindow(true));
        StateButton("AuthorsButton", optionsWindow, () => options.EnableAuthorsWindow(true));
        StateButton("CloseButton", optionsWindow, () => options.EnableOptionsWindow(false));

        GameObject authorsWindow = Object("AuthorsWindow", loader, false);
        StateButton("CloseButton", authorsWindow, () => options.EnableAuthorsWindow(false));

        GameObject difficultyWindow = Object("DifficultyWindow", loader, false);
        Toggle casual = Toggle("CasualToggle", difficultyWindow, options.CasualModeValueChange);
        Toggle advanced = Toggle("AdvancedToggle", difficultyWindow, options.AdvancedModeValueChange);
        TMP_Text description = Label("DescriptionText", difficultyWindow);
        StateButton("CloseButton", difficultyWindow, () => options.EnableDifficultyWindow(false));

        options.With("optionsWindow", optionsWindow).With("authorsWindow", authorsWindow).With("difficultyWindow", difficultyWindow)
            .With("musicSlider", music).With("soundSlider", sound).With("fullScreenToggle", fullScreen).With("gameCursorToggle", cursor)
            .With("casualModeToggle", casual).With("advancedModeToggle", advanced).With("difficultyDiscriptionText", description)
            .With("cellTexturesCheckmarks", checkmarks);

        audio.With("music", Audio("Music", loader, 1)).With("sounds", new List<AudioObject>
        {
            new AudioObject { Key = AudioKey.Click, Source = Audio("Click", loader, 0.8f) },
            new AudioObject { Key = AudioKey.Hit, Source = Audio("Hit", loader, 1) },
            new AudioObject { Key = AudioKey.ColorComplete, Source = Audio("ColorComplete", loader, 0.6f) },
        });

        GameplaySettings settings = ScriptableObject.CreateInstance<GameplaySettings>();
        settings.WorldsCount = 3;
        settings.LevelsInWorldCount = 10;
        settings.LevelsCount = 30;
        settings.MaximumStarsCount = 3;
        settings.ComicsCount = 0;
        settings.DialogsCount = 3;
        settings.PrecastObjectsCount = 1;
        settings.PrecastObjectsPartsCount = 8;
        settings.OtherEventsCount = 10;
        settings.TutorialStatesCount = 1;
        loader.Add<LoaderController>().With("gameplaySettings", settings);
    }
}
