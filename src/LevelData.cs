/*
 * A serializable record of one level's progress: whether it is open, whether it is passed, and its
 * star count. WorldData keeps these in a list, finds one by Id and overwrites the flags and stars
 * through SetLevelData.
 */
using UnityEngine;

namespace Data
{
    /// <summary>
    /// One level's progress; Id counts from 1 within its world.
    /// </summary>
    [System.Serializable]
    public class LevelData
    {
        #region Fields
        /// <summary>
        /// The private fields carry [SerializeField] so Unity's serializer stores them. The
        /// properties below only pass values through, with no checks.
        /// </summary>
        [SerializeField] private int id;
        [SerializeField] private bool isOpen;
        [SerializeField] private bool isPassed;
        [SerializeField] private int starsCount;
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

        public bool IsPassed
        {
            get
            {
                return isPassed;
            }
            set
            {
                isPassed = value;
            }
        }

        public int StarsCount
        {
            get
            {
                return starsCount;
            }
            set
            {
                starsCount = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Assigns through the properties, so any id or star count is taken as given, negatives
        /// included.
        /// </summary>
        public LevelData(int id, bool isOpen, bool isPassed, int starsCount)
        {
            Id = id;
            IsOpen = isOpen;
            IsPassed = isPassed;
            StarsCount = starsCount;
        }
        #endregion
    }
}
