/*
 * Serializable pair of an integer id and an achieved flag that Unity can save and show in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class AchievedObject
{
    #region Fields
    [SerializeField] private int id;
    [SerializeField] private bool achieved;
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
    public bool Achieved
    {
        get
        {
            return achieved;
        }
        set
        {
            achieved = value;
        }
    }
    #endregion

    #region Constructor
    /// <summary>
    /// The empty constructor leaves id at 0 and achieved at false, and lets serialization build
    /// instances.
    /// </summary>
    public AchievedObject()
    {
    }

    public AchievedObject(int id, bool achieved)
    {
        Id = id;
        Achieved = achieved;
    }
    #endregion
}
