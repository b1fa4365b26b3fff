/*
 * Start runs as a coroutine. It hands the serialized GameplaySettings to Game.Settings, then
 * initializes localization, the player profiles and the options in that order. It waits for both
 * ready flags before loading the title scene, so Game.Settings is already set when the
 * initializers run.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The start: readies the settings, localization, profiles and options, then loads the title.
/// </summary>
public class LoaderController : MonoBehaviour
{
    private static LoaderController instance;

    [SerializeField] private GameplaySettings gameplaySettings;
    private bool playerReady;
    private bool optionsReady;

    public static LoaderController Instance { get => instance; set => instance = value; }
    public GameplaySettings GameplaySettings { get => gameplaySettings; set => gameplaySettings = value; }
    public bool PlayerReady { get => playerReady; set => playerReady = value; }
    public bool OptionsReady { get => optionsReady; set => optionsReady = value; }

    private void Awake()
    {
        Instance = this;
    }

    private IEnumerator Start()
    {
        Game.Settings = GameplaySettings;
        Localizator.Initialize();
        PlayerController.Instance.Initialize();
        Options.Instance.Initialize();

        // Checked once per frame. The flags are only read here, so if nothing sets both to true,
        // the title scene never loads.
        while (!PlayerReady || !OptionsReady)
        {
            yield return null;
        }
        ScenesController.LoadScene(Scenes.Title);
    }
}
