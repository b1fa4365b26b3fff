/*
 * Registers itself as Instance on Awake, and reports the tutorial flag read fresh from the current
 * player's profile on each call.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    private static TutorialController instance;

    public static TutorialController Instance { get => instance; set => instance = value; }

    private void Awake()
    {
        Instance = this;
    }

    public bool TutorialIsActive()
    {
        return PlayerController.Instance.CurrentPlayerData.IsTutorialActive;
    }
}
