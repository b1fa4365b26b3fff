/*
 * Runs a mosaic mini-game on a panel. InitializeGame resets the counter, shows every circle and
 * gives each one a sprite from the list chosen by level, and AddCircle counts finished circles.
 * When the count reaches the number of circles, the circles are hidden, the fanfare is shown, and
 * Finish runs four seconds later to disable the panel. Instance is set in Start, so it is null
 * until that has run.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MosaicController : MonoBehaviour
{
    private static MosaicController instance;

    public static MosaicController Instance
    {
        get { return instance; }
        set { instance = value; }
    }

    [SerializeField]
    private Image image;

    [SerializeField]
    private Sprite[] background;

    [SerializeField]
    private TextMeshProUGUI textMeshPro;

    [SerializeField]
    private List<GameObject> circule;

    [SerializeField]
    private List<Sprite> first;

    [SerializeField]
    private List<Sprite> second;

    [SerializeField]
    private List<Sprite> thith;

    [SerializeField]
    private List<Sprite> four;

    [SerializeField]
    private List<Sprite> five;

    private int count;

    [SerializeField]
    private GameObject fanfar;

    [SerializeField]
    private GameObject info;

    private void Start()
    {
        Instance = this;
        count = 0;
    }

    private void OnEnable()
    {
        // If the player controller reports the mini-game flag as set, the panel opens as it is;
        // otherwise info is shown and the circles stay hidden until InitializeGame.
        if (PlayerController.Instance.GetMiniGame())
            return;

        info.SetActive(true);
        CloseCircles(false);

    }
    public void InitializeGame(int level)
    {
        AudioController.PlaySound(AudioKey.Click);
        foreach (var item in circule)
        {
            item.SetActive(true);
            item.GetComponent<Mosaic>().InitializeMosaic();
        }
        count = 0;
        textMeshPro.text = count.ToString() + "/6";
        // Level indexes background directly, and levels 0 to 4 also pick a sprite list, which
        // needs at least one sprite per circle. Any other level keeps the previous sprites.
        image.sprite = background[level];
        if (level == 0)
        {
            for (int i = 0; i < circule.Count; i++)
            {
                circule[i].GetComponent<Image>().sprite = first[i];
            }
        }
        if (level == 1)
        {
            for (int i = 0; i < circule.Count; i++)
            {
                circule[i].GetComponent<Image>().sprite = second[i];
            }
        }
        if (level == 2)
        {
            for (int i = 0; i < circule.Count; i++)
            {
                circule[i].GetComponent<Image>().sprite = thith[i];
            }
        }
        if (level == 3)
        {
            for (int i = 0; i < circule.Count; i++)
            {
                circule[i].GetComponent<Image>().sprite = four[i];
            }
        }
       
        if (level == 4)
        {
            for (int i = 0; i < circule.Count; i++)
            {
                circule[i].GetComponent<Image>().sprite = five[i];
            }
        }
    }

    public void AddCircle()
    {
        count++;
        textMeshPro.text = count.ToString() + "/6";
        // With six circles, the sixth call raises count from 5 to 6 and starts the finish.
        if (count == circule.Count)
        {
            foreach (var item in circule)
            {
                item.SetActive(false);
            }
            fanfar.SetActive(true);
            // Invoke looks up Finish by name, so renaming that method keeps the panel from
            // closing.
            Invoke("Finish", 4f);
        }
    }

    public void Finish()
    {
        gameObject.SetActive(false);
        fanfar.SetActive(false);
    }

    public void Exit()
    {
        PlayerController.Instance.SetMinigame(true);
    }

    public void CloseCircles(bool value)
    {
        foreach (var item in circule)
        {
            item.SetActive(value);
        }
    }
}
