/// <summary>
/// The game's shared state and the counts of the GameplaySettings asset that LoaderController hands
/// it.
/// </summary>
public static class Game
{
    #region Fields
    private static GameplaySettings settings;
    private static string language = "English";
    private static int lastChoosedWorld;
    private static bool anyWindowActive;
    #endregion

    #region Properties
    public static GameplaySettings Settings { get => settings; set => settings = value; }
    /// <summary>
    /// The folder of strings.xml under Resources/Localization.
    /// </summary>
    public static string Language { get => language; set => language = value; }
    /// <summary>
    /// The world chosen on the map, from 1; 0 when none is chosen.
    /// </summary>
    public static int LastChoosedWorld { get => lastChoosedWorld; set => lastChoosedWorld = value; }
    public static bool AnyWindowActive { get => anyWindowActive; set => anyWindowActive = value; }

    public static int WorldsCount => Settings.WorldsCount;
    public static int LevelsInWorldCount => Settings.LevelsInWorldCount;
    public static int MaximumStarsCount => Settings.MaximumStarsCount;
    public static int ComicsCount => Settings.ComicsCount;
    public static int DialogsCount => Settings.DialogsCount;
    public static int PrecastObjectsCount => Settings.PrecastObjectsCount;
    public static int PrecastObjectsPartsCount => Settings.PrecastObjectsPartsCount;
    public static int OtherEventsCount => Settings.OtherEventsCount;
    public static int TutorialStatesCount => Settings.TutorialStatesCount;
    #endregion
}
