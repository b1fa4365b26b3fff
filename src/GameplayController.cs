using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene: its cells wear the texture the player selected, and its number hints follow
/// the difficulty.
/// </summary>
public class GameplayController : MonoBehaviour
{
    private static GameplayController instance;

    [SerializeField] private List<Image> cells;
    [SerializeField] private List<Sprite> cellTextures;
    [SerializeField] private List<GameObject> numbers;

    public static GameplayController Instance { get => instance; set => instance = value; }
    public List<Image> Cells { get => cells; set => cells = value; }
    public List<Sprite> CellTextures { get => cellTextures; set => cellTextures = value; }
    public List<GameObject> Numbers { get => numbers; set => numbers = value; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        SetCellTexture();
        CheckNumbers();
    }

    public void SetCellTexture()
    {
        Sprite texture = CellTextures[PlayerController.Instance.CurrentPlayerData.SelectedTextureIndex];
        for (int i = 0; i < Cells.Count; i++)
        {
            Cells[i].sprite = texture;
        }
    }

    /// <summary>
    /// The hints show in Casual difficulty and hide in Advanced.
    /// </summary>
    public void CheckNumbers()
    {
        bool show = PlayerController.Instance.CurrentPlayerData.DifficultyMode == Difficulty.Casual;
        for (int i = 0; i < Numbers.Count; i++)
        {
            Numbers[i].SetActive(show);
        }
    }
}
