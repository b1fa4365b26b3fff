using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one page of the level buttons at a time.
/// </summary>
public class PagesSwitcher : MonoBehaviour
{
    [SerializeField] private List<GameObject> pages;
    [SerializeField] private int currentPage;

    public List<GameObject> Pages { get => pages; set => pages = value; }
    public int CurrentPage { get => currentPage; set => currentPage = value; }
    public int MaxPages => Pages.Count;

    /// <summary>
    /// Shows the current page alone.
    /// </summary>
    public void SetPageStatic()
    {
        for (int i = 0; i < Pages.Count; i++)
        {
            Pages[i].SetActive(i == CurrentPage);
        }
    }
}
