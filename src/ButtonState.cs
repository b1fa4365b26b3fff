/*
 * Drives a UI button's look by swapping sprites on pointer down, up, enter and exit, and plays a
 * click sound on a press. Three flags shared by the handlers record whether the pointer is over
 * the button, is holding it, or the button is disabled; while disabled, every pointer handler does
 * nothing. Enabled and Disabled change that state together with the Button's interactable flag.
 * Pulsate is a coroutine that makes the scale pulse without end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonState : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Image buttonImage;
    [SerializeField] private Button currentButton;
    [Header("Sprites")]
    [SerializeField] private Sprite normal;
    [SerializeField] private Sprite hover;
    [SerializeField] private Sprite pressed;
    [SerializeField] private Sprite disable;
    /// <summary>
    /// These flags are the state shared by the pointer handlers below; as plain private fields they
    /// are not saved by Unity.
    /// </summary>
    [HideInInspector] private bool onNormal, onHover, onPressed, onDisabled;
    public Image ButtonImage
    {
        get
        {
            return buttonImage;
        }
        set
        {
            buttonImage = value;
        }
    }
    public Button CurrentButton
    {
        get
        {
            return currentButton;
        }
        set
        {
            currentButton = value;
        }
    }
    public Sprite Normal
    {
        get
        {
            return normal;
        }
        set
        {
            normal = value;
        }
    }
    public Sprite Hover
    {
        get
        {
            return hover;
        }
        set
        {
            hover = value;
        }
    }
    public Sprite Pressed
    {
        get
        {
            return pressed;
        }
        set
        {
            pressed = value;
        }
    }
    public Sprite Disable
    {
        get
        {
            return disable;
        }
        set
        {
            disable = value;
        }
    }
    public bool OnNormal
    {
        get
        {
            return onNormal;
        }
        set
        {
            onNormal = value;
        }
    }
    public bool OnHover
    {
        get
        {
            return onHover;
        }
        set
        {
            onHover = value;
        }
    }
    public bool OnPressed
    {
        get
        {
            return onPressed;
        }
        set
        {
            onPressed = value;
        }
    }
    public bool OnDisabled
    {
        get
        {
            return onDisabled;
        }
        set
        {
            onDisabled = value;
        }
    }
    private void Awake()
    {
        // Falls back to components on the same GameObject when the inspector fields are empty; the
        // handlers below assume ButtonImage is set.
        if (ButtonImage == null)
        {
            ButtonImage = GetComponent<Image>();
        }
        if (CurrentButton == null)
        {
            CurrentButton = GetComponent<Button>();
        }
    }

    /// <summary>
    /// Each enable starts from the normal sprite, or the disabled one while disabled, with hover
    /// cleared. OnPressed keeps its value.
    /// </summary>
    private void OnEnable()
    {
        ButtonImage.sprite = OnDisabled ? Disable : Normal;
        OnHover = false;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!OnDisabled)
        {
            ButtonImage.sprite = Pressed;
            OnPressed = true;
            // Only an accepted press plays the click; presses while disabled are silent.
            AudioController.PlaySound(AudioKey.Click);
        }

    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (!OnDisabled)
        {
            // Releasing over the button shows the hover sprite; releasing off it shows normal.
            if (OnHover)
            {
                ButtonImage.sprite = Hover;
            }
            else
            {
                ButtonImage.sprite = Normal;
            }
            OnPressed = false;
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!OnDisabled)
        {
            // Re-entering while still held brings back the pressed look, so dragging out and back
            // in keeps the feedback.
            if (OnPressed)
            {
                ButtonImage.sprite = Pressed;
            }
            else
            {
                ButtonImage.sprite = Hover;
            }
            OnHover = true;
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!OnDisabled)
        {
            // Leaving shows normal even while held; OnPressed stays true, so coming back in shows
            // pressed again.
            ButtonImage.sprite = Normal;
            OnHover = false;
        }

    }
    public void Enabled()
    {
        // Clears all three flags so the next pointer events start fresh; the null checks let this
        // run even when no image or button was found.
        OnPressed = false;
        OnHover = false;
        OnDisabled = false;
        if (ButtonImage != null)
        {
            ButtonImage.sprite = normal;
        }
        if (CurrentButton != null)
        {
            CurrentButton.interactable = true;
        }
    }

    public void Disabled()
    {
        // The interactable change stops the Button from sending clicks, while OnDisabled blocks
        // the sprite handlers here.
        ButtonImage.sprite = Disable;
        OnDisabled = true;
        if (CurrentButton != null)
        {
            CurrentButton.interactable = false;
        }
    }
    /// <summary>
    /// Runs until the coroutine is stopped or the object is disabled, and must be started with
    /// StartCoroutine. Each frame the scale moves 0.01 toward its target, so growing from 1 to 1.1
    /// takes 10 frames and a full pulse about 20.
    /// </summary>
    public IEnumerator Pulsate()
    {
        bool growing = true;
        while (true)
        {
            if (growing)
            {
                // MoveTowards lands exactly on the target once it is within 0.01, so this
                // comparison is what flips the direction.
                if (gameObject.transform.localScale != new Vector3(1.1f, 1.1f, 1.1f))
                {
                    gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, new Vector3(1.1f, 1.1f, 1.1f), 0.01f);
                }
                else
                {
                    growing = false;
                }
            }
            else
            {
                if (gameObject.transform.localScale != Vector3.one)
                {
                    gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, Vector3.one, 0.01f);
                }
                else
                {
                    growing = true;
                }
            }
            yield return null;
        }
    }
}
