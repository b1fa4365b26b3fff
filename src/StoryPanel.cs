/*
 * Shows one story entry: it hides every picture, shows the chosen one, and fills the name and
 * description from Localizator.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class StoryPanel : MonoBehaviour
{
    [SerializeField] private GameObject[] picture;
    [SerializeField] private TMP_Text name;
    [SerializeField] private TMP_Text description;
    public void OpenDescription(int index)
    {
        AudioController.PlaySound(AudioKey.Click);
        for (int i = 0; i < picture.Length; i++)
        {
            picture[i].SetActive(false);
        }
        // The index is 1-based: index 3 shows picture[2] and reads the keys "stories_3_name" and
        // "stories_3_txt".
        picture[index - 1].SetActive(true);
        name.text = Localizator.GetText("stories_" + index + "_name");
        description.text = Localizator.GetText("stories_" + index + "_txt");
    }
}
