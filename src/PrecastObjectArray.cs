/*
 * Shows, at most once per part, the window announcing that a precast part became available. Awake
 * walks every part of every precast object. For the first part per object whose unlocking level
 * has stars and whose id is not yet an achieved other-event, it opens the matching window unless
 * the part itself is already achieved, hides the GUI buttons and records the event. PrecastObjects
 * holds the window objects for one precast object.
 */
using Data;
using UnityEngine;

[System.Serializable]
public class PrecastObjects
{
    [SerializeField] private GameObject[] listObjects;

    public GameObject[] ListObjects { get => listObjects; set => listObjects = value; }
}

public class PrecastObjectArray : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Parallel arrays: window array i belongs to precast object i, and its entry j belongs to that
    /// object's part j.
    /// </summary>
    [SerializeField] private PrecastObject[] precastArrayObjects;
    [SerializeField] private PrecastObjects[] precastObjectsWindows;
    [HeaderAttribute("Buttons")]
    [SerializeField] private GameObject[] guiButtons;

    private bool lastWordOne;
    #endregion

    #region Properties

    PrecastObject[] PrecastArrayObjects { get => precastArrayObjects; set => precastArrayObjects = value; }
    PrecastObjects[] PrecastObjectsWindows { get => precastObjectsWindows; set => precastObjectsWindows = value; }

    GameObject[] GUIButtons { get => guiButtons; set => guiButtons = value; }

    #endregion
    #region Methods

    public void SetActivePrecastButton(bool value)
    {
        Debug.Log("Button off");
        for (int i = 0; i < GUIButtons.Length; i++)
        {
            GUIButtons[i].SetActive(value);
        }
    }

    private void Awake()
    {
        int precastObjectId;
        LevelData level;

        for (int i = 0; i < PrecastArrayObjects.Length; i++)
        {
            for (int j = 0; j < PrecastArrayObjects[i].PrecastObjectParts.Count; j++)
            {
                level = PlayerController.Instance.GetLevelState(PrecastArrayObjects[i].PrecastObjectParts[j].WorldIdToAvailable, PrecastArrayObjects[i].PrecastObjectParts[j].LevelIdToAvailable);

                Debug.Log(" ");
                if (level.IsOpen && level.StarsCount > 0)
                {
                    Debug.Log("Axe");
                    precastObjectId = PrecastArrayObjects[i].PrecastObjectParts[j].Id;

                    // Part ids double as other-event ids. The event is recorded even when the part
                    // is already achieved, so each part's window can appear at most once.
                    if (!PlayerController.Instance.GetOtherEvent(precastObjectId).Achieved)
                    {
                        if (!PlayerController.Instance.GetPrecastObjectPartState(precastObjectId).Achieved)
                        {
                            PrecastObjectsWindows[i].ListObjects[j].SetActive(true);
                            SetActivePrecastButton(false);
                        }

                        PlayerController.Instance.SetOtherEventState(precastObjectId, true);

                        // At most one part per precast object is handled each time the scene
                        // wakes.
                        break;
                    }

                }
            }
        }

        // Needs at least eight parts on the first precast object. If the level unlocking part
        // index 7 has no stars while other-event 8 is recorded, that event is cleared again.
        level = PlayerController.Instance.GetLevelState(PrecastArrayObjects[0].PrecastObjectParts[7].WorldIdToAvailable,
            PrecastArrayObjects[0].PrecastObjectParts[7].LevelIdToAvailable);

        if (level.StarsCount == 0 && PlayerController.Instance.GetOtherEvent(8).Achieved)
        {
            PlayerController.Instance.SetOtherEventState(8, false);
        }
    }

    #endregion
}
