using System.Collections.Generic;
using System.Linq;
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
    public static Button WallpapersButton { get; private set; }
    public static WallpaperController Wallpapers { get; private set; }
    public static Button StoriesButton { get; private set; }
    public static List<Story> Stories { get; private set; }
    public static StoryPanel StoryPanel { get; private set; }
    public static Button MosaicButton { get; private set; }
    public static MosaicController Mosaic { get; private set; }
    public static List<Button> MosaicLevelButtons { get; private set; }
    public static Button MosaicExitButton { get; private set; }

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
            Module("title_wallpapers_btn", WallpapersButton = Button("WallpapersButton", title, null), false),
            Module("title_stories_btn", StoriesButton = Button("StoriesButton", title, null), false),
        });

        NameText = Object("NameText", title).Add<Text>();
        NameText.gameObject.Add<LocalizationText>().With("key", "title_name_txt").With("localizableText", NameText);

        BuildWallpapers(title);
        GameObject storiesWindow = Object("StoriesWindow", title, false);
        StoriesButton.onClick.AddListener(() => storiesWindow.SetActive(true));
        Button("CloseButton", storiesWindow, () => storiesWindow.SetActive(false));
        BuildStories(storiesWindow);
        BuildMosaic(storiesWindow);
    }

    private static void BuildWallpapers(GameObject title)
    {
        Wallpapers = title.Add<WallpaperController>();
        GameObject window = Object("WallpapersWindow", title, false);
        WallpapersButton.onClick.AddListener(() => Wallpapers.EnableWallpaperWindow(true));
        Button("CloseButton", window, () => Wallpapers.EnableWallpaperWindow(false));
        Wallpapers.With("wallpapersWindow", window).With("backgroundImage", Object("Background", window).Add<Image>())
            .With("lockBackgroundObject", Object("Lock", window)).With("setWallpaperButton", Button("SetButton", window, Wallpapers.SetWallpaper).gameObject)
            .With("backgrounds", new List<Sprite> { Sprite("Meadow"), Sprite("Night Lake") })
            .With("nextButton", StateButton("NextButton", window, Wallpapers.NextBack))
            .With("previousButton", StateButton("PreviousButton", window, Wallpapers.PreviousBack))
            .With("scriptText", Object("ScriptText", window).Add<InputField>());
    }

    private static void BuildStories(GameObject window)
    {
        GameObject panel = Object("StoryPanel", window);
        StoryPanel = panel.Add<StoryPanel>();
        List<GameObject> pictures = new List<GameObject>();
        Stories = new List<Story>();
        for (int i = 1; i <= 3; i++)
        {
            int index = i;
            pictures.Add(Object("Picture" + i, panel, false));
            Button button = Button("Story" + i, window, () => StoryPanel.OpenDescription(index));
            Stories.Add(button.gameObject.Add<Story>().With("image", button.GetComponent<Image>())
                .With("openImage", Sprite("Story open")).With("closeImage", Sprite("Story locked")).With("open", i));
        }
        StoryPanel.With("picture", pictures.ToArray()).With("name", Label("Name", panel)).With("description", Label("Description", panel));
    }

    /// <summary>Six rings; the innermost can be solved only after the one around it.</summary>
    private static void BuildMosaic(GameObject window)
    {
        GameObject mosaicWindow = Object("MosaicWindow", window, false);
        MosaicButton = Button("MosaicButton", window, () => mosaicWindow.SetActive(true));
        MosaicButton.gameObject.Add<MosaicOpen>().With("image", MosaicButton.GetComponent<Image>())
            .With("openImage", Sprite("Mosaic open")).With("closeImage", Sprite("Mosaic locked")).With("open", 5);

        Mosaic = mosaicWindow.Add<MosaicController>();
        List<GameObject> rings = new List<GameObject>();
        List<Sprite>[] sprites = new List<Sprite>[5];
        for (int level = 0; level < 5; level++)
        {
            sprites[level] = new List<Sprite>();
        }
        for (int i = 1; i <= 6; i++)
        {
            GameObject ring = Object("Ring" + i, mosaicWindow);
            ring.Add<Image>();
            Mosaic mosaic = ring.Add<Mosaic>().With("snapThreshold", 10f).With("boardFirst", Object("Board", ring, false));
            if (i == 6)
            {
                mosaic.With("mosaicList", new List<Mosaic> { rings[4].GetComponent<Mosaic>() });
            }
            rings.Add(ring);
            for (int level = 0; level < 5; level++)
            {
                sprites[level].Add(Sprite("Mosaic " + (level + 1) + " ring " + i));
            }
        }
        MosaicLevelButtons = new List<Button>();
        for (int level = 0; level < 5; level++)
        {
            int index = level;
            MosaicLevelButtons.Add(Button("Level" + (level + 1), mosaicWindow, () => Mosaic.InitializeGame(index)));
        }
        MosaicExitButton = Button("ExitButton", mosaicWindow, Mosaic.Exit);
        MosaicExitButton.onClick.AddListener(() => mosaicWindow.SetActive(false));
        Mosaic.With("image", Object("Picture", mosaicWindow).Add<Image>())
            .With("background", Enumerable.Range(1, 5).Select(i => Sprite("Mosaic background " + i)).ToArray())
            .With("textMeshPro", Label("Count", mosaicWindow)).With("circule", rings)
            .With("first", sprites[0]).With("second", sprites[1]).With("thith", sprites[2]).With("four", sprites[3]).With("five", sprites[4])
            .With("fanfar", Object("Fanfare", mosaicWindow, false)).With("info", Object("Info", mosaicWindow, false));
    }

    private static LocalizationModule Module(string key, Button button, bool upperCase)
    {
        TMP_Text label = Label("Label", button.gameObject);
        return new LocalizationModule { Key = key, LocalizableMeshText = (TextMeshProUGUI)label, ToLower = upperCase };
    }
}
