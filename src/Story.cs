/*
 * Shows a story button as open or closed depending on whether the dialog with id open has been
 * shown; Update repeats the check every frame, so the button unlocks as soon as that state
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Story : MonoBehaviour
{
    [SerializeField] private Image image;
    [SerializeField] private Sprite openImage;
    [SerializeField] private Sprite closeImage;


    [SerializeField] private int open;
    private Button btn;

    public void Start()
    {
        btn = GetComponent<Button>();
        if (PlayerController.Instance.GetDialogsShowedStateWithId(open).Achieved)
        {
            btn.enabled = true;
            image.sprite = openImage;
        }
        else
        {
            image.sprite = closeImage;
            // Disabling the Button component, rather than making it non-interactable, is what
            // stops its clicks.
            btn.enabled = false;
        }
    }

    private void Update()
    {
        if (PlayerController.Instance.GetDialogsShowedStateWithId(open).Achieved)
        {
            btn.enabled = true;
            image.sprite = openImage;
        }
        else
        {
            image.sprite = closeImage;
            btn.enabled = false;
        }
    }
}
