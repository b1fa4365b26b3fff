using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// The map: the world buttons, the level holder with two pages of five levels, and the map events.
/// </summary>
public static class MapScene
{
    public static List<Button> WorldButtons { get; private set; }
    public static Button BackButton { get; private set; }
    public static Button OptionsButton { get; private set; }
    public static Button CloseButton { get; private set; }

    public static void Build()
    {
        GameObject map = Object("Map");
        MapController controller = map.Add<MapController>();
        map.Add<TutorialController>();

        GameObject levelHolder = Object("LevelHolder", map);
        List<GameObject> pages = new List<GameObject> { Object("Page1", levelHolder), Object("Page2", levelHolder) };
        List<MapLevel> levels = new List<MapLevel>();
        for (int id = 1; id <= 10; id++)
        {
            levels.Add(Level(id, pages[(id - 1) / 5]));
        }
        CloseButton = Button("CloseButton", levelHolder, () => controller.EnableLevelHolder(false));
        Button continueButton = Button("ContinueButton", map, controller.LoadMaxOpenLevel);

        BackgroundController background = map.Add<BackgroundController>().With("backgroundImage", Object("Background", map).Add<Image>())
            .With("backgrounds", new List<Sprite> { Sprite("Map 1"), Sprite("Map 2"), Sprite("Map 3") });
        controller.With("levels", levels).With("levelHolder", levelHolder).With("worldNameText", Label("WorldName", levelHolder))
            .With("continueButton", continueButton.gameObject).With("pagesSwitcher", levelHolder.Add<PagesSwitcher>().With("pages", pages))
            .With("countLvlsInPage", 5).With("bakcgroundImage", background);

        WorldButtons = new List<Button>();
        for (int id = 1; id <= 3; id++)
        {
            int world = id;
            Button button = Button("World" + id, map, () =>
            {
                controller.SetWorldId(world);
                controller.EnableLevelHolder(true);
            });
            button.gameObject.Add<WorldLoader>().Id = id;
            WorldButtons.Add(button);
        }
        BackButton = Button("BackButton", map, controller.BackToTitle);
        OptionsButton = Button("OptionsButton", map, controller.EnableOptions);

        map.Add<DialogsController>().With("mapEvents", new List<MapEvent> { OpenWorldEvent(controller, 1, 9), OpenWorldEvent(controller, 2, 10) });
    }

    /// <summary>The last level of a world, once it has stars, opens the next world.</summary>
    private static MapEvent OpenWorldEvent(MapController controller, int world, int otherEventId)
    {
        MapEvent mapEvent = new MapEvent { OtherEventId = otherEventId, WorldToAchieved = world, LevelToAchieved = 10, AchievedEvent = new UnityEngine.Events.UnityEvent() };
        mapEvent.AchievedEvent.AddListener(() => controller.OpenWorld(world + 1));
        mapEvent.AchievedEvent.AddListener(() => controller.AchievedOtherEvent(otherEventId));
        return mapEvent;
    }

    private static MapLevel Level(int id, GameObject page)
    {
        Button button = Button("Level" + id, page, null);
        MapLevel level = button.gameObject.Add<MapLevel>();
        button.onClick.AddListener(level.LoadLevel);
        GameObject stars = Object("Stars", button.gameObject);
        GameObject preview = Object("Preview", button.gameObject);
        preview.Add<Image>();
        level.Close = Object("Close", button.gameObject);
        level.prewie = Object("Prewie", button.gameObject);
        level.question = Object("Question", button.gameObject);
        return level.With("id", id).With("mainImage", button.GetComponent<Image>())
            .With("levelStatesSprites", new List<Sprite> { Sprite("Level open"), Sprite("Level locked"), Sprite("Level starred") })
            .With("starsMainObject", stars)
            .With("starsObjects", new List<GameObject> { Object("Star1", stars), Object("Star2", stars), Object("Star3", stars) })
            .With("levelImageObject", preview).With("levelNameText", Label("Name", button.gameObject))
            .With("levelNumberText", Label("Number", button.gameObject)).With("collider2D", button.gameObject.Add<BoxCollider2D>());
    }
}
