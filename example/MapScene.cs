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
    public static PrecastObject Precast { get; private set; }
    public static List<GameObject> NewPartWindows { get; private set; }
    public static Button AssembleButton { get; private set; }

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
        BuildPrecast(map, new[] { BackButton.gameObject, OptionsButton.gameObject, continueButton.gameObject });
    }

    /// <summary>
    /// A broken object of eight parts, one reached at each of world 1's first eight levels, with a
    /// new-part window for each.
    /// </summary>
    private static void BuildPrecast(GameObject map, GameObject[] guiButtons)
    {
        GameObject holder = Object("PrecastObject", map);
        holder.Add<RectTransform>().localPosition = new Vector3(400, 300);
        Precast = holder.Add<PrecastObject>();
        Animator pulse = holder.Add<Animator>();
        pulse.enabled = false;
        Animator next = Object("NextButton", map, false).Add<Animator>();
        GameObject assembleWindow = Object("AssembleWindow", map, false);
        Button("OpenButton", holder, () => Precast.EnableAssembleWindow(true));
        AssembleButton = Button("AssembleButton", assembleWindow, Precast.Check);
        Button("CloseButton", assembleWindow, () => Precast.EnableAssembleWindow(false));
        List<Image> broken = new List<Image> { Object("Broken", holder).Add<Image>() };
        List<Image> repaired = new List<Image> { Object("Repaired", holder, false).Add<Image>() };
        UnityEngine.Events.UnityEvent Repair()
        {
            UnityEngine.Events.UnityEvent repair = new UnityEngine.Events.UnityEvent();
            repair.AddListener(() => broken.ForEach(image => image.gameObject.SetActive(false)));
            repair.AddListener(() => repaired.ForEach(image => image.gameObject.SetActive(true)));
            return repair;
        }

        PrecastObjectArray array = map.Add<PrecastObjectArray>();
        List<PrecastObjectPart> parts = new List<PrecastObjectPart>();
        NewPartWindows = new List<GameObject>();
        for (int id = 1; id <= 8; id++)
        {
            GameObject part = Object("Part" + id, holder);
            SpriteRenderer drag = Object("Drag", part).Add<SpriteRenderer>();
            drag.enabled = false;
            parts.Add(part.Add<PrecastObjectPart>().With("id", id).With("worldIdToAvailable", 1).With("levelIdToAvailable", id)
                .With("precastObject", Precast).With("spriteRenderers", new List<SpriteRenderer> { drag })
                .With("masks", new List<SpriteRenderer> { Object("Mask", part).Add<SpriteRenderer>() })
                .With("startPosition", new Vector3(-300 + 60 * id, -200)).With("finishPosition", new Vector3(20 * id, 50))
                .With("last", Sprite("Part " + id + " fixed")).With("main", part.Add<Image>()));
            GameObject window = Object("NewPartWindow" + id, map, false);
            Button("CloseButton", window, () =>
            {
                window.SetActive(false);
                array.SetActivePrecastButton(true);
            });
            NewPartWindows.Add(window);
        }
        Precast.With("id", 1).With("animator", pulse).With("nextButtonAnimator", next).With("assembleWindowObject", assembleWindow)
            .With("precastObjectParts", parts).With("precastObjectPartsFixedCountText", Label("FixedCount", holder))
            .With("listBrokenObjects", broken).With("listRepairedObjects", repaired)
            .With("assemblingEvent", Repair()).With("assembledEvent", Repair());
        array.With("precastArrayObjects", new[] { Precast })
            .With("precastObjectsWindows", new[] { new PrecastObjects { ListObjects = NewPartWindows.ToArray() } })
            .With("guiButtons", guiButtons);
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
