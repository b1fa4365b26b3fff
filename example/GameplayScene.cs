using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneParts;

/// <summary>
/// A level: a few cells wearing one texture per texture checkmark of the options, and number hints.
/// </summary>
public static class GameplayScene
{
    public static void Build()
    {
        GameObject gameplay = Object("Gameplay");
        List<Image> cells = new List<Image>();
        List<GameObject> numbers = new List<GameObject>();
        for (int i = 1; i <= 4; i++)
        {
            cells.Add(Object("Cell" + i, gameplay).Add<Image>());
            numbers.Add(Label("Number" + i, gameplay, i.ToString()).gameObject);
        }
        List<Sprite> textures = new List<Sprite>();
        for (int i = 1; i <= LoaderScene.TexturesCount; i++)
        {
            textures.Add(Sprite("Cell texture " + i));
        }
        gameplay.Add<GameplayController>().With("cells", cells).With("cellTextures", textures).With("numbers", numbers);
    }
}
