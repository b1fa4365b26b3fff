/*
 * Shows the open sprite and enables the button once the player's completed level count reaches the
 * open threshold; otherwise it shows the closed sprite and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MosaicOpen : MonoBehaviour
{
    [SerializeField] private Image image;
    [SerializeField] private Sprite openImage;
    [SerializeField] private Sprite closeImage;
    [SerializeField] private int open;

    void Start()
    {
        int completedLevels = PlayerController.Instance.GetMaxCompleteLevelInt();

        var button = GetComponent<Button>();

        // Checked only in Start, so progress made while this object exists does not update it.
        if(completedLevels >= open)
        {
            image.sprite = openImage;
            button.enabled = true;
        }
        else
        {
            image.sprite = closeImage;
            button.enabled = false;
        }
    }

}
