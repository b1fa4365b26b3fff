/*
 * Component counterpart of LocalizationModule for a legacy UI Text. On Start it fetches the key's
 * text from Localizator, upper-cases it when ToLower is set, and writes it if a Text is assigned.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
    [SerializeField] private string key;
    [SerializeField] private Text localizableText;
    [SerializeField] private bool toLower;

    public string Key
    {
        get
        {
            return key;
        }
        set
        {
            key = value;
        }
    }
    public Text LocalizableText
    {
        get
        {
            return localizableText;
        }
        set
        {
            localizableText = value;
        }
    }
    public bool ToLower
    {
        get
        {
            return toLower;
        }
        set
        {
            toLower = value;
        }
    }

    private void Start()
    {
        LocalizeText();
    }

    /// <summary>
    /// Public so it can be called again, for example after Localizator.Initialize has loaded
    /// another language.
    /// </summary>
    public void LocalizeText()
    {
        string localizedText = Localizator.GetText(Key);
        if (ToLower)
        {
            localizedText = localizedText.ToUpper();
        }
        if (LocalizableText != null)
        {
            LocalizableText.text = localizedText;
        }
    }
}
