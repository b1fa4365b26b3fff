/*
 * A ScriptableObject asset that holds a set of integer counts for game content, such as worlds,
 * levels, stars, comics, dialogs and tutorial states. Each count is a private field editable in
 * the inspector and exposed through a plain get and set property. An asset can be made from the
 * editor's Create menu under Settings. No property validates or clamps, so zero or negative values
 * pass through unchanged.
 */
using UnityEngine;

//Этот класс создаёт конструкцию под названием “Настройки геймплея” (где мы указываем, сколько будет мира, уровней и т.д.)
[CreateAssetMenu(fileName = "GameplaySettings", menuName = "Settings")]
public class GameplaySettings : ScriptableObject
{
    /// <summary>
    /// Totals and the per-world figure are stored independently, and nothing here keeps LevelsCount
    /// equal to WorldsCount times LevelsInWorldCount; for example, 3 worlds of 10 levels need
    /// LevelsCount set to 30 by hand.
    /// </summary>
    [SerializeField]
    private int worldsCount;
    [SerializeField]
    private int levelsCount;
    [SerializeField]
    private int levelsInWorldCount;
    [SerializeField]
    private int maximumStarsCount;

    [SerializeField]
    private int comicsCount;
    [SerializeField]
    private int dialogsCount;

    [SerializeField]
    private int precastObjectsCount;
    [SerializeField]
    private int precastObjectsPartsCount;

    [SerializeField]
    private int otherEventsCount;
    [SerializeField]
    private int tutorialStatesCount;

    /// <summary>
    /// Setters write straight into the serialized fields of this shared asset object, so every
    /// component holding a reference to the same asset sees the change.
    /// </summary>
    public int WorldsCount
    {
        get
        {
            return worldsCount;
        }
        set
        {
            worldsCount = value;
        }
    }
    public int LevelsCount
    {
        get
        {
            return levelsCount;
        }
        set
        {
            levelsCount = value;
        }
    }
    public int LevelsInWorldCount
    {
        get
        {
            return levelsInWorldCount;
        }
        set
        {
            levelsInWorldCount = value;
        }
    }
    public int MaximumStarsCount
    {
        get
        {
            return maximumStarsCount;
        }
        set
        {
            maximumStarsCount = value;
        }
    }
    public int ComicsCount
    {
        get
        {
            return comicsCount;
        }
        set
        {
            comicsCount = value;
        }
    }
    public int DialogsCount
    {
        get
        {
            return dialogsCount;
        }
        set
        {
            dialogsCount = value;
        }
    }
    public int PrecastObjectsCount
    {
        get
        {
            return precastObjectsCount;
        }
        set
        {
            precastObjectsCount = value;
        }
    }
    public int PrecastObjectsPartsCount
    {
        get
        {
            return precastObjectsPartsCount;
        }
        set
        {
            precastObjectsPartsCount = value;
        }
    }
    public int OtherEventsCount
    {
        get
        {
            return otherEventsCount;
        }
        set
        {
            otherEventsCount = value;
        }
    }
    public int TutorialStatesCount
    {
        get
        {
            return tutorialStatesCount;
        }
        set
        {
            tutorialStatesCount = value;
        }
    }
}
