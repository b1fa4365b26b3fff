/*
 * Applies localization once, at Start, to a list of LocalizationModule entries that each set their
 * own TextMeshPro text; Localizator must already be loaded for translations, not keys, to appear.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections.Generic;

public class LocalizationController : MonoBehaviour
{
    [SerializeField] private List<LocalizationModule> localizationKeys;

    public List<LocalizationModule> LocalizationKeys
    {
        get
        {
            return localizationKeys;
        }
        set
        {
            localizationKeys = value;
        }
    }
    private void Start()
    {
        for (int i = 0; i < LocalizationKeys.Count; i++)
        {
            LocalizationKeys[i].LocalizeText();
        }
    }
}
