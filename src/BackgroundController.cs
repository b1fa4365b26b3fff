/*
 * Swaps the sprite shown on one UI Image among a list of backgrounds chosen by index, which suits
 * animation events that pass an integer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundController : MonoBehaviour
{
    #region Settings
    #region Fields
    /// <summary>
    /// The background image.
    /// </summary>
    [SerializeField] private Image backgroundImage;
    /// <summary>
    /// Order matters: index n in SetBackground selects the nth sprite here.
    /// </summary>
    [SerializeField] private List<Sprite> backgrounds;
    #endregion

    #region Properties
    public Image BackgroundImage
    {
        get
        {
            return backgroundImage;
        }
        set
        {
            backgroundImage = value;
        }
    }
    public List<Sprite> Backgrounds
    {
        get
        {
            return backgrounds;
        }
        set
        {
            backgrounds = value;
        }
    }
    #endregion

    #region Methods
    private void Start()
    {
    }

    private void OnEnable()
    {
    }

    public void SetBackground(int index) // It's need for Animation Events
    {
        // An index rejected by Utilities.MathUtilities.InRange against 0 and the list count logs
        // an error and leaves the current sprite unchanged.
        if (!Utilities.MathUtilities.InRange(index, 0f, backgrounds.Count))
        {
            Debug.LogError("Index out of bounds");
            return;
        }
        BackgroundImage.sprite = backgrounds[index];
    }
    #endregion
    #endregion
}
