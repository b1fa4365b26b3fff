/*
 * A serializable player profile holding progress per world, audio and display options, difficulty,
 * the selected cell texture, the current world and level, currency, tutorial state and several
 * lists of achieved objects. Each property passes straight through to its private [SerializeField]
 * field with no checks, so the stored values are exactly what callers set. The list fields start
 * as empty lists, so a new instance has no null list unless one is assigned. GameplayController
 * reads SelectedTextureIndex and DifficultyMode, and TutorialController reads IsTutorialActive,
 * each through PlayerController's current profile.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Data
{
    /// <summary>
    /// One player profile, saved with the others in the Players file.
    /// </summary>
    [System.Serializable]
    public class PlayerData
    {
        #region Fields
        [SerializeField] private string name;
        [SerializeField] private bool isSelected;
        /// <summary>
        /// Each WorldData carries its own list of LevelData, so this list is the root of the saved
        /// level progress.
        /// </summary>
        [SerializeField] private List<WorldData> worldsData = new List<WorldData>();
        /// <summary>
        /// Both volumes are stored as given; this class enforces no range on them.
        /// </summary>
        [SerializeField] private float musicVolume;
        [SerializeField] private float soundVolume;
        [SerializeField] private bool isFullscreen;
        [SerializeField] private bool isCustomCursor;
        /// <summary>
        /// Only Casual shows the number hints in GameplayController.CheckNumbers; any other value
        /// hides them.
        /// </summary>
        [SerializeField] private Difficulty difficultyMode;
        /// <summary>
        /// Index into GameplayController.CellTextures. A value outside that list's range makes
        /// SetCellTexture throw when the gameplay scene starts.
        /// </summary>
        [SerializeField] private int selectedTextureIndex;
        /// <summary>
        /// Current world and level are plain ints, with no link enforced to WorldsData or to the
        /// LevelData Ids.
        /// </summary>
        [SerializeField] private int currentWorld;
        [SerializeField] private int currentLevel;
        /// <summary>
        /// Returned as is by TutorialController.TutorialIsActive; this class never changes it by
        /// itself.
        /// </summary>
        [SerializeField] private bool isTutorialActive;
        [SerializeField] private int currencyQuantity;
        [SerializeField] private List<AchievedObject> comicsStates = new List<AchievedObject>();
        [SerializeField] private List<AchievedObject> dialogsShowedStates = new List<AchievedObject>();
        [SerializeField] private List<AchievedObject> precastObjectsStates = new List<AchievedObject>();
        [SerializeField] private List<AchievedObject> precastObjectsPartsStates = new List<AchievedObject>();
        [SerializeField] private List<AchievedObject> otherEvents = new List<AchievedObject>();
        [SerializeField] private List<AchievedObject> tutorialStates = new List<AchievedObject>();
        [SerializeField] private bool minigame;
        /// <summary>
        /// Public, so Unity's serializer saves it without [SerializeField]. Unlike the other lists,
        /// it has no property and is used directly.
        /// </summary>
        public List<int> openWorld = new List<int>();
        #endregion

        #region Properties
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
            }
        }

        public List<WorldData> WorldsData
        {
            get
            {
                // Returns the live list, so adding worlds or editing their levels through it
                // changes this profile directly.
                return worldsData;
            }
            // Replaces the list reference itself. Code still holding the old list then edits a
            // list this profile no longer saves, and null is accepted.
            set
            {
                worldsData = value;
            }
        }

        public float MusicVolume
        {
            get
            {
                return musicVolume;
            }
            set
            {
                musicVolume = value;
            }
        }

        public float SoundVolume
        {
            get
            {
                return soundVolume;
            }
            set
            {
                soundVolume = value;
            }
        }

        public bool IsFullscreen
        {
            get
            {
                return isFullscreen;
            }
            set
            {
                isFullscreen = value;
            }
        }

        public bool IsCustomCursor
        {
            get
            {
                return isCustomCursor;
            }
            set
            {
                isCustomCursor = value;
            }
        }

        public Difficulty DifficultyMode
        {
            get
            {
                return difficultyMode;
            }
            set
            {
                difficultyMode = value;
            }
        }

        public int SelectedTextureIndex
        {
            get
            {
                return selectedTextureIndex;
            }
            set
            {
                selectedTextureIndex = value;
            }
        }

        public int CurrentWorld
        {
            get
            {
                return currentWorld;
            }
            set
            {
                currentWorld = value;
            }
        }

        public int CurrentLevel
        {
            get
            {
                return currentLevel;
            }
            set
            {
                currentLevel = value;
            }
        }

        public bool IsTutorialActive
        {
            get
            {
                return isTutorialActive;
            }
            set
            {
                isTutorialActive = value;
            }
        }

        public int CurrencyQuantity
        {
            get
            {
                return currencyQuantity;
            }
            set
            {
                currencyQuantity = value;
            }
        }

        /// <summary>
        /// Like WorldsData, each of these list properties returns the live list, and its setter
        /// swaps the reference.
        /// </summary>
        public List<AchievedObject> ComicsStates
        {
            get
            {
                return comicsStates;
            }
            set
            {
                comicsStates = value;
            }
        }

        public List<AchievedObject> DialogsShowedStates
        {
            get
            {
                return dialogsShowedStates;
            }
            set
            {
                dialogsShowedStates = value;
            }
        }

        public List<AchievedObject> PrecastObjectsStates
        {
            get
            {
                return precastObjectsStates;
            }
            set
            {
                precastObjectsStates = value;
            }
        }

        public List<AchievedObject> PrecastObjectsPartsStates
        {
            get
            {
                return precastObjectsPartsStates;
            }
            set
            {
                precastObjectsPartsStates = value;
            }
        }

        public List<AchievedObject> OtherEvents
        {
            get
            {
                return otherEvents;
            }
            set
            {
                otherEvents = value;
            }
        }

        public List<AchievedObject> TutorialStates
        {
            get
            {
                return tutorialStates;
            }
            set
            {
                tutorialStates = value;
            }
        }

        public bool Minigame
        {
            get
            {
                return minigame;
            }
            set
            {
                minigame = value;
            }
        }
        #endregion
    }
}
