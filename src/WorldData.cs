/*
 * A serializable record of one world: whether it is open and the progress of its levels.
 * GetLevelData scans the level list for an Id, and SetLevelData uses it to overwrite one level's
 * open, passed and star values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Data
{
    /// <summary>
    /// One world's progress and its levels; Id counts from 1.
    /// </summary>
    [System.Serializable]
    public class WorldData
    {
        #region Fields
        [SerializeField] private int id;
        [SerializeField] private bool isOpen;
        [SerializeField] private List<LevelData> levelsData = new List<LevelData>();
        #endregion

        #region Properties
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public bool IsOpen
        {
            get
            {
                return isOpen;
            }
            set
            {
                isOpen = value;
            }
        }

        public List<LevelData> LevelsData
        {
            get
            {
                return levelsData;
            }
            set
            {
                levelsData = value;
            }
        }
        #endregion

        #region Constructor
        public WorldData(int id, bool isOpen, List<LevelData> levelsData)
        {
            Id = id;
            IsOpen = isOpen;
            // Stores the given list reference as is; a null list would make the lookups below
            // throw on Count.
            LevelsData = levelsData;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Finds the level by Id; null when the world has none with that Id.
        /// </summary>
        public LevelData GetLevelData(int levelId)
        {
            // Linear scan returning the first match, so with duplicate Ids the earlier entry wins.
            // For example, Ids 1, 2, 3 give the second entry for 2 and null for 4.
            for (int i = 0; i < LevelsData.Count; i++)
            {
                if (LevelsData[i].Id == levelId)
                {
                    return LevelsData[i];
                }
            }
            return null;
        }

        public void SetLevelData(int levelId, bool isOpen, bool isPassed, int starsCount)
        {
            LevelData levelData = GetLevelData(levelId);
            // An Id with no level, such as 4 in a world of levels 1 to 3, changes nothing and
            // reports nothing.
            if (levelData != null)
            {
                levelData.IsOpen = isOpen;
                levelData.IsPassed = isPassed;
                levelData.StarsCount = starsCount;
            }
        }
        #endregion
    }
}
