/*
 * Drives the level-select map. Awake caches every level preview sprite, and Start restores the
 * last chosen world. Each time a world is chosen, every MapLevel entry is refreshed. Choosing a
 * world stores its id in Game.LastChoosedWorld, sets the localized world title, reinitializes
 * every level and turns the page switcher to the page holding the furthest open level. The static
 * Instance set in Awake lets MapLevel read the preview cache, so the cache must be filled before
 * any level initializes. MapEvent, declared alongside, fires a UnityEvent once a target level has
 * stars and a tracked event is still unachieved.
 */
using Data;
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

public class MapController : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Singleton reference assigned in Awake; if several MapControllers wake, the last one to wake
    /// wins.
    /// </summary>
    private static MapController instance;

    [Space]
    [SerializeField] private List<MapLevel> levels;
    [Space]
    [SerializeField] private GameObject levelHolder;
    [Space]
    [SerializeField] private TMP_Text worldNameText;
    [Space]
    [SerializeField] private GameObject continueButton;
    [Space]
    [SerializeField] private PagesSwitcher pagesSwitcher;
    [Space]
    [SerializeField] private int countLvlsInPage;

    [SerializeField] private BackgroundController bakcgroundImage;
    #endregion

    #region Properties

    /// <summary>
    /// Preview sprites keyed by 1-based world id, with each list indexed by level id minus one.
    /// Missing resources are stored as null so positions stay aligned.
    /// </summary>
    private Dictionary<int, List<Sprite>> imagesFromResources = new Dictionary<int, List<Sprite>>();
    public static MapController Instance { get => instance; set => instance = value; }
    public List<MapLevel> Levels { get => levels; set => levels = value; }
    public GameObject LevelHolder { get => levelHolder; set => levelHolder = value; }
    public TMP_Text WorldNameText { get => worldNameText; set => worldNameText = value; }
    public GameObject ContinueButton { get => continueButton; set => continueButton = value; }
    public PagesSwitcher PageSwitcher { get => pagesSwitcher; set => pagesSwitcher = value; }
    public int CountLvlsInPage { get => countLvlsInPage; set => countLvlsInPage = value; }
    public BackgroundController BackgroundImage { get => bakcgroundImage; set => bakcgroundImage = value; }
    public Dictionary<int, List<Sprite>> ImagesFromResources { get => imagesFromResources; set => imagesFromResources = value; }

    #endregion

    #region Methods

    #region Unity

    private void Awake()
    {
        Instance = this;
        // Filled in Awake so it is ready before Start, where SetWorldId makes each MapLevel read
        // from it.
        LoadImagesFromResources();
    }

    private void Start()
    {
        // Zero means no world is open on the map. EnableLevelHolder(false) resets it to zero, so
        // the holder stays hidden on the next load.
        bool anyWorldChoosed = Game.LastChoosedWorld > 0;

        LevelHolder.SetActive(anyWorldChoosed);

        if (anyWorldChoosed)
            SetWorldId(Game.LastChoosedWorld);

        DialogsController.Instance.Initialize();
    }

    #endregion

    /// <summary>
    /// Turns the page switcher to the first page whose last slot reaches the world's furthest open
    /// level. With 10 levels per page and level 23 open, i=1 and i=2 fail (23 &gt; 10, 23 &gt; 20)
    /// and i=3 passes, giving zero-based page 2. No open level, or a level beyond MaxPages times
    /// the page size, leaves the page unchanged.
    /// </summary>
    public void SetActualPageLastChoosedWorld(int worldID)
    {
        LevelData maxLevel = PlayerController.Instance.GetMaxOpenLevel(worldID);

        if (maxLevel == null)
            return;

        for (int i = 1; i <= PageSwitcher.MaxPages; i++)
        {
            if (maxLevel.Id <= i * CountLvlsInPage)
            {
                PageSwitcher.CurrentPage = i - 1;
                PageSwitcher.SetPageStatic();

                break;
            }
        }
    }


    /// <summary>
    /// Jumps straight into the furthest open level of the furthest open world by selecting that
    /// world, then loading the level entry. Nothing happens unless both lookups return data.
    /// </summary>
    public void LoadMaxOpenLevel()
    {
        LevelData maxLevel = PlayerController.Instance.GetMaxOpenLevel();
        WorldData maxWorld = PlayerController.Instance.GetMaxOpenWorld();

        if (maxWorld != null && maxLevel != null)
        {
            Game.LastChoosedWorld = maxWorld.Id;

            SetWorldId(Game.LastChoosedWorld);

            // Levels must be ordered by id starting at 1, since id N is read from index N - 1.
            Levels[maxLevel.Id - 1].LoadLevel();
        }
    }

    /// <summary>
    /// Loads every preview from Resources at Level Preview/World w/l, for w and l starting at 1. It
    /// runs once per instance, since Dictionary.Add throws if a world key is added twice.
    /// </summary>
    private void LoadImagesFromResources()
    {
        int worldsCount = Game.WorldsCount;
        int levelInWorldCount = Game.LevelsInWorldCount;

        Sprite loaded = null;

        for (int w = 1; w <= worldsCount; w++)
        {
            ImagesFromResources.Add(w, new List<Sprite>());

            for (int l = 1; l <= levelInWorldCount; l++)
            {
                loaded = Resources.Load<Sprite>("Level Preview/World " + w.ToString() + "/" + l.ToString());
                ImagesFromResources[w].Add(loaded);
            }
        }
    }

    public void SetWorldId(int worldId)
    {
        // Stored before the levels initialize, because each MapLevel.Initialize reads its world
        // from Game.LastChoosedWorld.
        Game.LastChoosedWorld = worldId;

        WorldNameText.text = Localizator.GetText("world_" + Game.LastChoosedWorld.ToString() + "_name");

        for (int i = 0; i < Levels.Count; i++)
        {
            Levels[i].Initialize();
        }

        // Runs after the levels refresh, so the page reflects the newly chosen world.
        SetActualPageLastChoosedWorld(worldId);
    }

    /// <summary>
    /// Ignored while any window is open. Hiding the holder also clears the chosen world.
    /// </summary>
    public void EnableLevelHolder(bool value)
    {
        if (Game.AnyWindowActive == false)
        {
            if (value == false)
            {
                Game.LastChoosedWorld = 0;
            }

            LevelHolder.SetActive(value);
        }

    }

    public void EnableOptions()
    {
        Options.Instance.EnableOptionsWindow(true);
    }

    public void BackToTitle()
    {
        ScenesController.LoadSceneAsync(Scenes.Title);
    }

    public void ReloadScene()
    {
        ScenesController.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void AchievedOtherEvent(int id)
    {
        PlayerController.Instance.SetOtherEventState(id, true);
    }

    public void OpenWorld(int worldId)
    {
        PlayerController.Instance.SetWorldState(worldId, true);
    }

    #endregion
}

#region Classes

/// <summary>
/// Condition and UnityEvent pair, evaluated by Initialize.
/// </summary>
[Serializable]
public class MapEvent
{
    [Space]
    [SerializeField] private int otherEventId;
    [Space]
    [SerializeField] private int worldToAchieved;
    [Space]
    [SerializeField] private int levelToAchieved;
    [Space]
    [SerializeField] private UnityEvent achievedEvent;

    public int OtherEventId { get => otherEventId; set => otherEventId = value; }
    public int WorldToAchieved { get => worldToAchieved; set => worldToAchieved = value; }
    public int LevelToAchieved { get => levelToAchieved; set => levelToAchieved = value; }
    public UnityEvent AchievedEvent { get => achievedEvent; set => achievedEvent = value; }

    #region Methods

    /// <summary>
    /// Invokes AchievedEvent and returns true when level WorldToAchieved/LevelToAchieved is open
    /// with at least one star and event OtherEventId is not yet achieved. It does not record the
    /// event as achieved itself, so it fires on every call until that state is set elsewhere.
    /// </summary>
    public bool Initialize()
    {
        LevelData level = PlayerController.Instance.GetLevelState(WorldToAchieved, LevelToAchieved);

        if (level.IsOpen && level.StarsCount > 0 && !PlayerController.Instance.GetOtherEvent(OtherEventId).Achieved)
        {
            AchievedEvent?.Invoke();

            return true;
        }
        return false;
    }

    #endregion
}

#endregion
