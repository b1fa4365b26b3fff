/*
 * Tracks an object assembled from parts that unlock with level progress. Awake reads whether the
 * object was already assembled, and if so it raises AssembledEvent. Otherwise it initializes each
 * part against the player's furthest open world and that world's furthest completed level, and
 * enables the pulsing animator when CheckParts reports unfinished work. Check marks the object
 * assembled once every part is fixed, saves that state, plays the unlock animation or returns to
 * the map, and raises AssemblingEvent. UpdateText keeps the fixed-of-total counter current after
 * both.
 */
using Data;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PrecastObject : MonoBehaviour
{
    #region Fields
    [Space]
    [SerializeField] private int id;
    [Space]
    [SerializeField] private bool isAssembled;
    [Space]
    [SerializeField] private Animator animator;
    [Space]
    [SerializeField] private Animator nextButtonAnimator;
    [Space]
    [SerializeField] private GameObject assembleWindowObject;
    [Space]
    [SerializeField] private List<PrecastObjectPart> precastObjectParts;
    [Space]
    [SerializeField] private TMP_Text precastObjectPartsFixedCountText;
    [Space]
    [SerializeField] private List<Image> listBrokenObjects;
    [Space]
    [SerializeField] private List<Image> listRepairedObjects;
    [HeaderAttribute("Events")]
    [Space]
    [SerializeField] private UnityEvent assemblingEvent;
    [Space]
    [SerializeField] private UnityEvent assembledEvent;
    #endregion

    #region Properties

    public int Id { get => id; set => id = value; }
    public bool IsAssembled { get => isAssembled; set => isAssembled = value; }
    public Animator Animator { get => animator; set => animator = value; }
    public Animator NextButtonAnimator { get => nextButtonAnimator; set => nextButtonAnimator = value; }
    public GameObject AssembleWindowObject { get => assembleWindowObject; set => assembleWindowObject = value; }
    public List<PrecastObjectPart> PrecastObjectParts { get => precastObjectParts; set => precastObjectParts = value; }
    public TMP_Text PrecastObjectPartsFixedCountText { get => precastObjectPartsFixedCountText; set => precastObjectPartsFixedCountText = value; }
    public List<Image> ListBrokenObjects { get => listBrokenObjects; set => listBrokenObjects = value; }
    public List<Image> ListRepairedObjects { get => listRepairedObjects; set => listRepairedObjects = value; }
    public UnityEvent AssemblingEvent { get => assemblingEvent; set => assemblingEvent = value; }
    public UnityEvent AssembledEvent { get => assembledEvent; set => assembledEvent = value; }
    #endregion

    #region Methods

    #region Unity
    private void Awake()
    {
        WorldData maxOpenWorld = PlayerController.Instance.GetMaxOpenWorld();
        // Both lookups are used without null checks, so the player must have an open world with a
        // completed level when this object wakes.
        LevelData maxOpenLevel = PlayerController.Instance.GetMaxCompleteLevel(maxOpenWorld);

        IsAssembled = PlayerController.Instance.GetPrecastObjectState(Id).Achieved;

        if (!IsAssembled)
        {
            for (int i = 0; i < PrecastObjectParts.Count; i++)
            {
                PrecastObjectParts[i].Initialize(maxOpenWorld.Id, maxOpenLevel.Id);
            }

            // The animator pulses only when CheckParts returns false.
            Pulsate(!CheckParts(maxOpenWorld.Id, maxOpenLevel.Id));
        }
        else
        {
            AssembledEvent.Invoke();
        }

        UpdateText();
    }
    #endregion

    public void EnableAssembleWindow(bool value)
    {
        AssembleWindowObject.SetActive(value);
    }

    public void Check()
    {
        if (!IsAssembled)
        {
            // Each fixed part sets the flag, and the first unfixed part clears it and stops the
            // loop. The flag therefore ends true only when every part is fixed, and with no parts
            // it stays false.
            for (int i = 0; i < PrecastObjectParts.Count; i++)
            {
                if (PrecastObjectParts[i].IsFixed)
                {
                    IsAssembled = true;
                }
                else
                {
                    IsAssembled = false;
                    break;
                }
            }

            // State is saved before the animation or map load starts and before AssemblingEvent
            // runs.
            if (IsAssembled)
            {
                PlayerController.Instance.SetPrecastObjectState(Id, true);
                OpenWorldWithAnimation();
                AssemblingEvent.Invoke();
            }

            UpdateText();
        }
    }

    /// <summary>
    /// With a next-button animator, the button is shown and its Unlock state is played. Without
    /// one, the map scene is loaded at once.
    /// </summary>
    public void OpenWorldWithAnimation()
    {
        if (NextButtonAnimator != null)
        {
            Debug.Log("Animation start");
            NextButtonAnimator.gameObject.SetActive(true);
            NextButtonAnimator.Play("Unlock");
        }
        else
        {
            SceneManager.LoadScene(Scenes.Map);
        }
    }

    /// <summary>
    /// Counts the parts active for the given world and level, and the parts already fixed. It
    /// returns false only when every part is active and at least one is not fixed; every other
    /// combination returns true. Example: 5 of 5 active with 3 fixed gives false, while 4 of 5
    /// active with 3 fixed gives true.
    /// </summary>
    public bool CheckParts(int maxOpenWorldId, int maxOpenLevelId)
    {
        int activeCount = 0;
        int isFixedCount = 0;

        for (int i = 0; i < PrecastObjectParts.Count; i++)
        {
            if (PrecastObjectParts[i].IsActive(maxOpenWorldId, maxOpenLevelId))
            {
                activeCount++;
            }

            if (PrecastObjectParts[i].IsFixed)
            {
                isFixedCount++;
            }
        }

        if (activeCount == PrecastObjectParts.Count && isFixedCount != PrecastObjectParts.Count)
        {
            return false;
        }
        else
        {
            if (activeCount == isFixedCount)
            {
                return true;
            }
            else
            {
                return true;
            }
        }
    }

    public void UpdateText()
    {
        int isFixedCount = 0;

        for (int i = 0; i < PrecastObjectParts.Count; i++)
        {
            if (PrecastObjectParts[i].IsFixed)
            {
                isFixedCount++;
            }
        }

        // Shown as fixed over total, for example 3/8.
        PrecastObjectPartsFixedCountText.text = isFixedCount.ToString() + "/" + PrecastObjectParts.Count.ToString();
    }

    public void Pulsate(bool value)
    {
        Animator.enabled = value;
    }

    #endregion
}
