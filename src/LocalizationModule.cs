/*
 * Serializable entry that binds a localization key to a TextMeshPro text. LocalizeText looks the
 * key up in Localizator, upper-cases the result when ToLower is set, and writes it with a mesh
 * update.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[System.Serializable]
public class LocalizationModule
{
    [SerializeField] private string key;
    [SerializeField] private TextMeshProUGUI localizableMeshText;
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
    public TextMeshProUGUI LocalizableMeshText
    {
        get
        {
            return localizableMeshText;
        }
        set
        {
            localizableMeshText = value;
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

    public void LocalizeText()
    {
        
        // A missing key comes back as the key itself, so an untranslated entry shows its key.
        string localizedText = Localizator.GetText(Key);
        if (ToLower)
        {
            localizedText = localizedText.ToUpper();
        }
        // With no text assigned, the lookup still runs but nothing is written.
        if (LocalizableMeshText != null)
        {
            LocalizableMeshText.SetText(localizedText, true);
        }
    }
}
