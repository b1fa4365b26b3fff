/*
 * Checks game components outside a full scene: a button whose sprite follows pointer events, a
 * background switcher's bounds, animation events picked by index or by name, and the text
 * encryption round trip. NewButton builds its object inactive so the button's fields are in place
 * before anything wakes. The button and background tests call GameTest.Start first, while the
 * animation-event and encryption tests need no running game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class BuildTests : GameTest
{
    /// <summary>
    /// The object is switched off before AddComponent, so the stub wakes none of the three
    /// components. With then sets the four sprites, and also the image and button fields when
    /// withComponents is true. SetActive(true) then activates every component with those values
    /// already set. With false, ButtonState has to find its Image and Button itself, as the first
    /// test checks.
    /// </summary>
    private ButtonState NewButton(bool withComponents)
    {
        GameObject gameObject = new GameObject("Button");
        gameObject.SetActive(false);
        Image image = gameObject.AddComponent<Image>();
        Button button = gameObject.AddComponent<Button>();
        ButtonState state = gameObject.AddComponent<ButtonState>().With("normal", SceneParts.Sprite("normal"))
            .With("hover", SceneParts.Sprite("hover")).With("pressed", SceneParts.Sprite("pressed")).With("disable", SceneParts.Sprite("disable"));
        if (withComponents)
            state.With("buttonImage", image).With("currentButton", button);
        gameObject.SetActive(true);
        return state;
    }

    [Fact]
    public void ButtonStateFollowsThePointer()
    {
        Start();
        ButtonState state = NewButton(false);
        Assert.Same(state.GetComponent<Image>(), state.ButtonImage);
        Assert.Same(state.GetComponent<Button>(), state.CurrentButton);
        Assert.Equal("normal", state.ButtonImage.sprite.name);

        // Clearing Shown makes the sound check below match only output from this pointer sequence.
        EngineHost.Shown.Clear();
        state.OnPointerEnter(Pointer);
        Assert.Equal("hover", state.ButtonImage.sprite.name);
        state.OnPointerDown(Pointer);
        Assert.Equal("pressed", state.ButtonImage.sprite.name);
        Assert.Contains("Sound: Click at volume 0.4", EngineHost.Shown);
        // Leaving while pressed drops back to normal. Re-entering while still held shows pressed
        // again rather than hover.
        state.OnPointerExit(Pointer);
        Assert.Equal("normal", state.ButtonImage.sprite.name);
        state.OnPointerEnter(Pointer);
        Assert.Equal("pressed", state.ButtonImage.sprite.name);
        state.OnPointerUp(Pointer);
        Assert.Equal("hover", state.ButtonImage.sprite.name);
        // After the pointer has left, a down and up ends on normal, not hover.
        state.OnPointerExit(Pointer);
        state.OnPointerDown(Pointer);
        state.OnPointerUp(Pointer);
        Assert.Equal("normal", state.ButtonImage.sprite.name);
    }

    [Fact]
    public void DisabledButtonStateFreezesUntilEnabled()
    {
        Start();
        ButtonState state = NewButton(true);
        // While disabled, the button is not interactable and pointer events keep the disable
        // sprite. Enabled restores interactable and the normal sprite, and hover works again.
        state.Disabled();
        Assert.False(state.CurrentButton.interactable);
        state.OnPointerEnter(Pointer);
        state.OnPointerDown(Pointer);
        Assert.Equal("disable", state.ButtonImage.sprite.name);

        state.Enabled();
        Assert.True(state.CurrentButton.interactable);
        Assert.Equal("normal", state.ButtonImage.sprite.name);
        state.OnPointerEnter(Pointer);
        Assert.Equal("hover", state.ButtonImage.sprite.name);
    }

    [Fact]
    public void SetBackgroundKeepsTheSpriteForAnIndexOutOfRange()
    {
        Start();
        BackgroundController backgrounds = new GameObject("Background").AddComponent<BackgroundController>()
            .With("backgroundImage", new GameObject("Image").AddComponent<Image>())
            .With("backgrounds", new List<Sprite> { SceneParts.Sprite("day"), SceneParts.Sprite("night") });
        backgrounds.SetBackground(1);
        Assert.Equal("night", backgrounds.BackgroundImage.sprite.name);

        // Index 2 is past the two sprites, so night stays and an error line is shown.
        backgrounds.SetBackground(2);
        Assert.Equal("night", backgrounds.BackgroundImage.sprite.name);
        Assert.Contains("Error: Index out of bounds", EngineHost.Shown);
    }

    [Fact]
    public void AnimationEventsFireByIndexAndTheFirstOfAName()
    {
        // There is no Start call here: AnimationEvents needs only its own object and listeners
        // that record each firing into fired.
        List<string> fired = new List<string>();
        UnityEvent Event(string name)
        {
            UnityEvent unityEvent = new UnityEvent();
            unityEvent.AddListener(() => fired.Add(name));
            return unityEvent;
        }
        AnimationEvents events = new GameObject("Animated").AddComponent<AnimationEvents>();
        events.Events.Add(Event("first"));
        events.Events.Add(Event("second"));
        events.CustomEvents.Add(new CustomEvent { Name = "open", MainEvent = Event("open 1") });
        events.CustomEvents.Add(new CustomEvent { Name = "open", MainEvent = Event("open 2") });

        // Indexes are zero-based, so EnableEvent(1) fires second and EnableCustomEvent(1) fires
        // open 2. EnableCustomWithName fires only the first event named open, and an unmatched
        // name fires nothing. That gives the order second, open 2, open 1.
        events.EnableEvent(1);
        events.EnableCustomEvent(1);
        events.EnableCustomWithName("open");
        events.EnableCustomWithName("missing");
        Assert.Equal(new[] { "second", "open 2", "open 1" }, fired);
    }

    [Fact]
    public void EncrypterRoundTripsNonAsciiText()
    {
        // The text mixes Cyrillic, accented Latin and an emoji outside the basic plane, so the
        // round trip must keep non-ASCII characters and surrogate pairs intact.
        string text = "Привет, Zoë! 🎨";
        string encrypted = Encrypter.Encrypt(text);
        Assert.NotEqual(text, encrypted);
        Assert.Equal(text, Decrypter.Decrypt(encrypted));
    }
}
