/*
 * Checks the map's precast object, whose numbered parts appear as levels gain stars, can be
 * dragged to a finish position, and assemble into a repaired object once all are fixed. Each fact
 * starts with a player, stars a count of levels, marks chosen parts fixed along with the other
 * event of the same id, and loads the map scene. Helpers turn 1-based part ids into list indices
 * and simulate a pointer drag frame by frame. Results are read from part transforms and sprites,
 * the player's stored states, the fixed-count text and the lines EngineHost records.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrecastTests : GameTest
{
    /// <summary>
    /// Part ids are 1-based while the list is 0-based, so id 1 is element 0.
    /// </summary>
    private static PrecastObjectPart Part(int id) => MapScene.Precast.PrecastObjectParts[id - 1];

    private void StartOnMap(int starredLevels, params int[] fixedParts)
    {
        StartWithPlayer("Anna");
        StarLevels(starredLevels);
        // Both states for each id are written before the map scene loads, so the scene reads them
        // as it starts.
        foreach (int id in fixedParts)
        {
            Players.SetPrecastObjectPartState(id, true);
            Players.SetOtherEventState(id, true);
        }
        ScenesController.LoadScene(Scenes.Map);
    }

    /// <summary>Presses on the part, moves the pointer over frames to the world point, releases.</summary>
    private static void Drag(PrecastObjectPart part, Vector3 to)
    {
        // The pointer starts on the part, so the press lands there.
        Input.mousePosition = part.transform.position;
        Input.SetMouseButton(0, true);
        // The press and release messages go straight to the part, bracketing the frames in which
        // it can follow the pointer.
        part.gameObject.SendMessage("OnMouseDown");
        for (int step = 1; step <= 3; step++)
        {
            // The divisor 4 - step runs 3, 2, 1, so the last step always puts the pointer exactly
            // on the target, whether or not the part followed it in between.
            Input.mousePosition = part.transform.position + (to - part.transform.position) / (4 - step);
            EngineHost.Frame();
        }
        Input.SetMouseButton(0, false);
        part.gameObject.SendMessage("OnMouseUp");
    }

    [Fact]
    public void APartShowsOnceItsLevelHasStars()
    {
        // With three starred levels, parts 1 to 3 show and 4 to 8 stay hidden. Part 3 is
        // pre-fixed, so it sits at its finish with the fixed sprite and the count reads 1/8, while
        // part 2 stays at its start.
        StartOnMap(3, 3);
        Assert.True(Part(1).gameObject.activeSelf && Part(2).gameObject.activeSelf && Part(3).gameObject.activeSelf);
        Assert.DoesNotContain(Enumerable.Range(4, 5), id => Part(id).gameObject.activeSelf);
        Assert.Equal(Part(2).StartPosition, Part(2).transform.localPosition);
        Assert.Equal(Part(3).FinishPosition, Part(3).transform.localPosition);
        Assert.Equal("Part 3 fixed", Part(3).GetComponent<Image>().sprite.name);
        Assert.Equal("1/8", MapScene.Precast.PrecastObjectPartsFixedCountText.text);
    }

    [Fact]
    public void PartsOfAnEarlierWorldStayShownOnceTheNextWorldOpens()
    {
        // With all eight levels starred, opening world 2 and reloading must not hide the first
        // world's parts.
        StartOnMap(8);
        Players.SetWorldState(2, true);
        MapController.Instance.ReloadScene();
        Assert.All(MapScene.Precast.PrecastObjectParts, part => Assert.True(part.gameObject.activeSelf));
    }

    [Fact]
    public void APartDroppedNearItsFinishSnapsAndOneDroppedFarGoesBack()
    {
        StartOnMap(2);
        PrecastObjectPart near = Part(1), far = Part(2);
        // Finish positions are local, so the parent's world position is added to get a drag target
        // in world space.
        Vector3 origin = near.transform.parent.position;
        // An offset of (15, -15), about 21.2 units, counts as near. The offset of (20, 20), about
        // 28.3 units, counts as far, so the snap distance lies between the two.
        Drag(near, origin + near.FinishPosition + new Vector3(15, -15));
        Assert.True(near.IsFixed);
        Assert.Equal(near.FinishPosition, near.transform.localPosition);
        // A snap plays ColorComplete at the player's volume and stores the part as achieved.
        Assert.Equal("Sound: ColorComplete at volume 0.3", EngineHost.Shown.Last());
        Assert.True(Players.GetPrecastObjectPartState(1).Achieved);
        Assert.Equal("Part 1 fixed", near.GetComponent<Image>().sprite.name);

        Drag(far, origin + far.FinishPosition + new Vector3(20, 20));
        Assert.False(far.IsFixed);
        Assert.Equal(far.StartPosition, far.transform.localPosition);
        Assert.False(Players.GetPrecastObjectPartState(2).Achieved);
    }

    [Fact]
    public void TheObjectIsAssembledOnceEveryPartIsFixed()
    {
        StartOnMap(8, 1, 2, 3, 4, 5, 6, 7);
        PrecastObject precast = MapScene.Precast;
        // The animator runs while assembly is pending. With seven of eight parts fixed, clicking
        // the object or the assemble button leaves the object not achieved.
        Assert.True(precast.Animator.enabled);
        SceneParts.Click(precast.transform.GetChild(0));
        SceneParts.Click(MapScene.AssembleButton);
        Assert.False(Players.GetPrecastObjectState(1).Achieved);
        Assert.Equal("7/8", precast.PrecastObjectPartsFixedCountText.text);

        // Dropping exactly on the finish fixes the last part. Assembling then stores the object,
        // plays Unlock on the next button and shows the first repaired object.
        Drag(Part(8), Part(8).transform.parent.position + Part(8).FinishPosition);
        SceneParts.Click(MapScene.AssembleButton);
        Assert.True(Players.GetPrecastObjectState(1).Achieved);
        Assert.Equal("8/8", precast.PrecastObjectPartsFixedCountText.text);
        Assert.Contains("Animation: NextButton plays Unlock", EngineHost.Shown);
        Assert.True(precast.ListRepairedObjects[0].gameObject.activeSelf);

        // After a reload, an assembled object starts with its animator off, the repaired object
        // shown and the broken one hidden.
        MapController.Instance.ReloadScene();
        Assert.True(MapScene.Precast.IsAssembled);
        Assert.False(MapScene.Precast.Animator.enabled);
        Assert.True(MapScene.Precast.ListRepairedObjects[0].gameObject.activeSelf);
        Assert.False(MapScene.Precast.ListBrokenObjects[0].gameObject.activeSelf);
    }

    [Fact]
    public void WithoutANextButtonAnimatorAssemblingReloadsTheMap()
    {
        StartOnMap(8, 1, 2, 3, 4, 5, 6, 7, 8);
        // Without the next button animator, Check loads the map scene itself, which is the first
        // line recorded after the clear.
        MapScene.Precast.NextButtonAnimator = null;
        EngineHost.Shown.Clear();
        MapScene.Precast.Check();
        Assert.Equal("Scene: Map", EngineHost.Shown.First());
    }

    [Fact]
    public void TheWindowOfEachNewlyReachedPartOpensOnce()
    {
        StartOnMap(2);
        // Two starred levels reach two parts, but only the first window opens. It hides the back
        // button until closed and marks other event 1 achieved.
        Assert.Equal(new[] { true, false }, MapScene.NewPartWindows.Take(2).Select(w => w.activeSelf));
        Assert.False(MapScene.BackButton.gameObject.activeSelf);
        Assert.True(Players.GetOtherEvent(1).Achieved);
        SceneParts.Click(MapScene.NewPartWindows[0].transform.GetChild(0));
        Assert.True(MapScene.BackButton.gameObject.activeSelf);

        MapController.Instance.ReloadScene();
        // The next reload shows the second window, since the first has already been seen.
        Assert.Equal(new[] { false, true }, MapScene.NewPartWindows.Take(2).Select(w => w.activeSelf));
        Players.SetOtherEventState(8, true);
        MapController.Instance.ReloadScene();
        Assert.DoesNotContain(MapScene.NewPartWindows, w => w.activeSelf);
        Assert.False(Players.GetOtherEvent(8).Achieved);
    }

    [Fact]
    public void PulsateMovesTheScaleUntilTheObjectIsDisabled()
    {
        StartOnMap(0);
        // ButtonState is attached by hand so its Pulsate coroutine can be run on its own.
        ButtonState button = MapScene.BackButton.gameObject.AddComponent<ButtonState>();
        button.StartCoroutine(button.Pulsate());
        EngineHost.Frame();
        Assert.True(button.transform.localScale.x > 1);
        // Each phase must be reached within 20 frames: first up to 1.1 on every axis, then back to
        // 1.
        Assert.True(ExampleGame.RunUntil(() => button.transform.localScale == new Vector3(1.1f, 1.1f, 1.1f), 20));
        Assert.True(ExampleGame.RunUntil(() => button.transform.localScale == Vector3.one, 20));
        EngineHost.Frames(5);
        // Disabling the object stops the coroutine and enabling it again does not restart it, so
        // five more frames leave the scale where it stopped.
        button.gameObject.SetActive(false);
        Vector3 stopped = button.transform.localScale;
        button.gameObject.SetActive(true);
        EngineHost.Frames(5);
        Assert.Equal(stopped, button.transform.localScale);
    }
}
