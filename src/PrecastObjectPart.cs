/*
 * A draggable piece that appears only once a given level is open and has stars, starts at
 * StartPosition, and follows the mouse while held. Releasing it within 25 units of FinishPosition
 * snaps it there, saves it as achieved in PlayerController and plays a sound; otherwise it goes
 * back to start. While it is dragged, the listed sprite renderers are shown and the masks hidden,
 * and the reverse happens on release. Awake and Initialize both restore the saved state, but by
 * different unlock rules.
 */
using Data;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PrecastObjectPart : MonoBehaviour
{
    #region Fields
    [Space]
    [SerializeField] private int id;


    [Space]
    [SerializeField] private int worldIdToAvailable;


    [Space]
    [SerializeField] private int levelIdToAvailable;


    [Space]
    [SerializeField] private bool isFixed;


    [Space]
    [SerializeField] private bool isMoving;


    [Space]
    [SerializeField] private PrecastObject precastObject;


    [Space]
    [SerializeField] private System.Collections.Generic.List<SpriteRenderer> spriteRenderers;


    [Space]
    [SerializeField] private System.Collections.Generic.List<SpriteRenderer> masks;


    [Space]
    [SerializeField] private Vector3 startPosition;


    [Space]
    [SerializeField] private Vector3 finishPosition;


    [Space]
    [HideInInspector] private Vector3 offsetPosition;




    /// <summary>
    /// Sprite put into main once the part is fixed.
    /// </summary>
    [SerializeField] private Sprite last;


    [SerializeField] private Image main;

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
    public int WorldIdToAvailable
    {
        get
        {
            return worldIdToAvailable;
        }
        set
        {
            worldIdToAvailable = value;
        }
    }
    public int LevelIdToAvailable
    {
        get
        {
            return levelIdToAvailable;
        }
        set
        {
            levelIdToAvailable = value;
        }
    }
    public bool IsFixed
    {
        get
        {
            return isFixed;
        }
        set
        {
            isFixed = value;
        }
    }
    public bool IsMoving
    {
        get
        {
            return isMoving;
        }
        set
        {
            isMoving = value;
        }
    }
    public PrecastObject PrecastObject
    {
        get
        {
            return precastObject;
        }
        set
        {
            precastObject = value;
        }
    }
    public System.Collections.Generic.List<SpriteRenderer> SpriteRenderers
    {
        get
        {
            return spriteRenderers;
        }
        set
        {
            spriteRenderers = value;
        }
    }
    public System.Collections.Generic.List<SpriteRenderer> Masks
    {
        get
        {
            return masks;
        }
        set
        {
            masks = value;
        }
    }

    public Vector3 StartPosition
    {
        get
        {
            return startPosition;
        }
        set
        {
            startPosition = value;
        }
    }

    public Vector3 FinishPosition
    {
        get
        {
            return finishPosition;
        }
        set
        {
            finishPosition = value;
        }
    }

    public Vector3 OffsetPosition
    {
        get
        {
            return offsetPosition;
        }
        set
        {
            offsetPosition = value;
        }
    }
    #endregion

    #region MethodsUnity
    private void Awake()
    {
        // PlayerController.Instance must exist before this Awake runs.
        LevelData levelData = PlayerController.Instance.GetLevelState(WorldIdToAvailable, LevelIdToAvailable);
        // Unlike IsActive, this requires the level itself to be open and to have at least one
        // star.
        if (levelData.IsOpen && levelData.StarsCount > 0)
        {
            IsFixed = PlayerController.Instance.GetPrecastObjectPartState(Id).Achieved;
            if (IsFixed)
            {
                transform.localPosition = FinishPosition;
            }
            else
            {
                transform.localPosition = StartPosition;
            }
        }
        else
        {
            gameObject.SetActive(false);
        }

        // The finished sprite is swapped in only when both images are set; if one is missing, main
        // stays as it is.
        if (isFixed && main != null && last != null)
        {
            main.sprite = last;
        }
    }

    /// <summary>
    /// Alternative to the check in Awake, driven by the caller's last open world and level; a
    /// locked part is deactivated here as well.
    /// </summary>
    public void Initialize(int lastOpenWorldId, int lastOpenLevelId)
    {
        if (IsActive(lastOpenWorldId, lastOpenLevelId))
        {
            IsFixed = PlayerController.Instance.GetPrecastObjectPartState(Id).Achieved;
            if (IsFixed)
            {
                transform.localPosition = FinishPosition;
            }
            else
            {
                transform.localPosition = StartPosition;
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A later world counts as past every level of the required one, so last open (2, 1) against
    /// required (1, 3) is active; in the required world the level must reach the required one.
    /// </summary>
    public bool IsActive(int lastOpenWorldId, int lastOpenLevelId)
    {
        return lastOpenWorldId > WorldIdToAvailable || (lastOpenWorldId == WorldIdToAvailable && lastOpenLevelId >= LevelIdToAvailable);
    }

    private void Update()
    {
        if (IsMoving && !IsFixed)
        {
            Vector3 mouse;
            // Projects the cursor onto the plane of the parent's RectTransform as seen by
            // Camera.main, so the parent must have a RectTransform.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent.GetComponent<RectTransform>(), new Vector2(Input.mousePosition.x, Input.mousePosition.y), Camera.main, out mouse);
            // Adding the grab offset keeps the clicked point of the part under the cursor.
            transform.position = mouse + OffsetPosition;
        }
    }

    /// <summary>
    /// Unity sends mouse events only when the object has a collider.
    /// </summary>
    private void OnMouseDown()
    {
        if (!IsFixed)
        {
            IsMoving = true;
            for (int i = 0; i < SpriteRenderers.Count; i++)
            {
                SpriteRenderers[i].enabled = true;
            }

            for (int i = 0; i < Masks.Count; i++)
            {
                Masks[i].enabled = false;
            }



            Vector3 mouse;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent.GetComponent<RectTransform>(), new Vector2(Input.mousePosition.x, Input.mousePosition.y), Camera.main, out mouse);
            // Stored as a world-space difference so that Update can add it back each frame.
            OffsetPosition = transform.position - mouse;
        }
    }
    private void OnMouseUp()
    {
        if (!IsFixed)
        {
            IsMoving = false;
            for (int i = 0; i < SpriteRenderers.Count; i++)
            {
                SpriteRenderers[i].enabled = false;
            }

            for (int i = 0; i < Masks.Count; i++)
            {
                Masks[i].enabled = true;
            }



            // Vector2.Distance drops z, so only x and y count: local (110, 20) against a finish of
            // (100, 0) is about 22.4 and snaps, while (120, 20) is about 28.3 and goes back to
            // start.
            if (Vector2.Distance(transform.localPosition, FinishPosition) <= 25)
            {
                IsFixed = true;
                transform.localPosition = FinishPosition;
                AudioController.PlaySound(AudioKey.ColorComplete);

                // Saving the achieved state lets Awake or Initialize place the part at its finish
                // next time.
                PlayerController.Instance.SetPrecastObjectPartState(Id, true);
                if (isFixed && main != null && last != null)
                {
                    main.sprite = last;
                }
            }
            else
            {
                IsFixed = false;
                transform.localPosition = StartPosition;
            }
        }
    }
    /// <summary>
    /// Editor helpers that place the part at its start or finish so the positions can be checked;
    /// ContextMenu adds them to the component's inspector menu.
    /// </summary>
    [ExecuteInEditMode]
    public void SetStartPosition()
    {
        transform.localPosition = StartPosition;
    }
    [ContextMenu("Set Start Position")]
    public void SetStart()
    {
        SetStartPosition();
    }

    [ExecuteInEditMode]
    public void SetFinishPosition()
    {
        transform.localPosition = FinishPosition;
    }
    [ContextMenu("Set Finish Position")]
    public void SetFinish()
    {
        SetFinishPosition();
    }
    #endregion


}
