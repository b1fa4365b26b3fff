using TMPro;
using UnityEngine;

/// <summary>
/// The title scene: welcomes the current player and leads to the map.
/// </summary>
public class TitleController : MonoBehaviour
{
    private static TitleController instance;

    [SerializeField] private TMP_Text welcomeText;

    public static TitleController Instance { get => instance; set => instance = value; }
    public TMP_Text WelcomeText { get => welcomeText; set => welcomeText = value; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        if (PlayerController.Instance.Players.Count > 0)
        {
            ResetWelcomeText();
        }
    }

    /// <summary>
    /// Puts the current player's name in place of %name% in the localized welcome line.
    /// </summary>
    public void ResetWelcomeText()
    {
        WelcomeText.text = Localizator.GetRegexText("title_welcome_txt", "%name%", PlayerController.Instance.CurrentPlayerData.Name);
    }

    public void LoadMap()
    {
        ScenesController.LoadSceneAsync(Scenes.Map);
    }
}
