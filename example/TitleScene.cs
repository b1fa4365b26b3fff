using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// The title: the welcome line, its labels and the buttons to the players, the options and the map.
/// </summary>
public static class TitleScene
{
    public static Button PlayButton { get; private set; }
    public static Button PlayersButton { get; private set; }
    public static Button OptionsButton { get; private set; }
    public static Text NameText { get; private set; }

    public static void Build()
    {
        GameObject title = Object("Title");
        TitleController controller = title.Add<TitleController>().With("welcomeText", Label("WelcomeText", title));

        PlayButton = Button("PlayButton", title, controller.LoadMap);
        PlayersButton = Button("PlayersButton", title, () => PlayerController.Instance.EnablePlayersWindow(true));
        OptionsButton = Button("OptionsButton", title, () => Options.Instance.EnableOptionsWindow(true));
        title.Add<LocalizationController>().With("localizationKeys", new List<LocalizationModule>
        {
            Module("title_play_btn", PlayButton, true),
            Module("title_players_btn", PlayersButton, false),
            Module("title_options_btn", OptionsButton, false),
        });

        NameText = Object("NameText", title).Add<Text>();
        NameText.gameObject.Add<LocalizationText>().With("key", "title_name_txt").With("localizableText", NameText);
    }

    private static LocalizationModule Module(string key, Button button, bool upperCase)
    {
        TMP_Text label = Label("Label", button.gameObject);
        return new LocalizationModule { Key = key, LocalizableMeshText = (TextMeshProUGUI)label, ToLowe = upperCase };
    }
}
