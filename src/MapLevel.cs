/*
 * Renders one level slot on the map and starts that level when clicked. Initialize, called by
 * MapController.SetWorldId for every slot, reads the level's saved state for the chosen world.
 * From that state it sets the tile sprite, lock and preview markers, stars, localized name and
 * preview image. LoadLevel checks the same open flags, records the chosen world and level on the
 * player data and loads the gameplay scene.
 */
using Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapLevel : MonoBehaviour
{
    #region Fields

    [Space]
    [SerializeField] private int worldId;
    [Space]
    [SerializeField] private int id;
    [Space]
    [SerializeField] private LevelData levelData;
    [Space]
    [SerializeField] private Image mainImage;
    [Space]
    [SerializeField] private List<Sprite> levelStatesSprites;
    [Space]
    [SerializeField] private GameObject starsMainObject;
    [Space]
    [SerializeField] private List<GameObject> starsObjects;
    [Space]
    [SerializeField] private GameObject levelImageObject;
    [Space]
    [SerializeField] private TextMeshProUGUI levelNameText;
    [Space]
    [SerializeField] private TextMeshProUGUI levelNumberText;
    [Space]
    [SerializeField] private LocalizationModule localizationModule;
    [Space]
    [SerializeField] private BoxCollider2D collider2D;

    public GameObject Close;
    public GameObject prewie;
    public GameObject question;
    #endregion

    #region Properties

    public int WorldId { get => worldId; set => worldId = value; }
    public int Id { get => id; set => id = value; }
    public LevelData LevelData { get => levelData; set => levelData = value; }
    public Image MainImage { get => mainImage; set => mainImage = value; }
    public List<Sprite> LevelStatesSprites { get => levelStatesSprites; set => levelStatesSprites = value; }
    public GameObject StarsMainObject { get => starsMainObject; set => starsMainObject = value; }
    public List<GameObject> StarsObjects { get => starsObjects; set => starsObjects = value; }
    public GameObject LevelImageObject { get => levelImageObject; set => levelImageObject = value; }
    public TextMeshProUGUI LevelNameText { get => levelNameText; set => levelNameText = value; }
    public TextMeshProUGUI LevelNumberText { get => levelNumberText; set => levelNumberText = value; }
    public LocalizationModule LocalizationModule { get => localizationModule; set => localizationModule = value; }
    public BoxCollider2D Collider2D { get => collider2D; set => collider2D = value; }
    #endregion

    #region Methods

    #region Unity

    public void Initialize()
    {
        // The world always comes from the map's current choice and replaces any serialized value.
        // It must be at least 1, because WorldsData is indexed with WorldId - 1.
        WorldId = Game.LastChoosedWorld;

        LevelNumberText.text = Id.ToString();

        LevelData = PlayerController.Instance.GetLevelState(WorldId, Id);
        // Example: an open level with 2 stars in an open world gets sprite 2, the same level with
        // no stars gets 0, and a locked level or a level in a closed world gets 1.
        MainImage.sprite = LevelData.IsOpen && PlayerController.Instance.CurrentPlayerData.WorldsData[WorldId-1].IsOpen ? LevelData.StarsCount == 0 ? LevelStatesSprites[0] : LevelStatesSprites[2] : LevelStatesSprites[1];

        Close.SetActive(!LevelData.IsOpen);
        // The question marker and the preview marker are exact opposites, switched by IsPassed
        // rather than by stars.
        question.SetActive(!LevelData.IsPassed);
        prewie.SetActive(LevelData.IsPassed);

        StarsMainObject.SetActive(LevelData.IsOpen && LevelData.StarsCount > 0 && PlayerController.Instance.CurrentPlayerData.WorldsData[WorldId - 1].IsOpen);

        LevelNameText.gameObject.SetActive(LevelData.StarsCount > 0);

        // The name appears only once the level has at least one star. Its localization key is also
        // stored on LocalizationModule.
        if (LevelData.StarsCount > 0)
        {
            var localizationKey = "world_" + WorldId.ToString() + "_level_" + Id.ToString();

            LocalizationModule.Key = localizationKey;
            LevelNameText.text = Localizator.GetText(localizationKey);
        }

        LevelImageObject.SetActive(LevelData.StarsCount > 0);

        if (LevelData.StarsCount > 0)
        {
            // Reads the cache MapController filled in Awake, so the slot's Id must not exceed
            // Game.LevelsInWorldCount.
            LevelImageObject.GetComponent<Image>().sprite = MapController.Instance.ImagesFromResources[this.WorldId][this.Id - 1];
        }

        // While a tutorial runs, or when there is no tutorial controller, the collider keeps its
        // current state. Otherwise only open levels can be clicked.
        if (collider2D != null && TutorialController.Instance != null && !TutorialController.Instance.TutorialIsActive())
        {
            collider2D.enabled = LevelData.IsOpen;
        }

        // Clears all Game.MaximumStarsCount stars before showing StarsCount of them. StarsObjects
        // therefore needs at least that many entries, and a lower count than on an earlier call
        // leaves no extra stars on.
        for (int i = 0; i < Game.MaximumStarsCount; i++)
        {
            StarsObjects[i].SetActive(false);
        }

        for (int i = 0; i < LevelData.StarsCount; i++)
        {
            StarsObjects[i].SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Does nothing while a window is open, or when the level or its world is closed. CurrentWorld
    /// and CurrentLevel are set before the async load so they are in place when the gameplay scene
    /// starts.
    /// </summary>
    public void LoadLevel()
    {
        if (Game.AnyWindowActive == false)
        {
            if (LevelData.IsOpen)
            {
                if (PlayerController.Instance.CurrentPlayerData.WorldsData[WorldId - 1].IsOpen)
                {
                    AudioController.PlaySound(AudioKey.Hit);

                    PlayerController.Instance.CurrentPlayerData.CurrentWorld = WorldId;
                    PlayerController.Instance.CurrentPlayerData.CurrentLevel = Id;

                    ScenesController.LoadSceneAsync(Scenes.Gameplay);
                }
            }
        }
    }
    #endregion
}
