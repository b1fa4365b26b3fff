/*
 * Lets animation clips or other callers fire UnityEvents set up in the inspector, by list index or
 * by name, and switch its own GameObject on or off. Custom events carry a name, so
 * EnableCustomWithName can find them without depending on list order.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class AnimationEvents : MonoBehaviour
{
    [SerializeField] private List<UnityEvent> events;
    [SerializeField] private List<CustomEvent> customEvents;

    public List<UnityEvent> Events
    {
        get
        {
            return events;
        }
        set
        {
            events = value;
        }
    }
    public List<CustomEvent> CustomEvents
    {
        get
        {
            return customEvents;
        }
        set
        {
            customEvents = value;
        }
    }
    public void EnableEvent(int value)
    {
        // The index must lie within Events; a value out of range throws.
        Events[value].Invoke();
    }
    public void EnableCustomEvent(int value)
    {
        CustomEvents[value].MainEvent.Invoke();
    }
    public void EnableCustomWithName(string name)
    {
        // Only the first entry whose name matches exactly is fired; when nothing matches, nothing
        // happens.
        for (int i = 0; i < CustomEvents.Count; i++)
        {
            if (CustomEvents[i].Name == name)
            {
                CustomEvents[i].MainEvent.Invoke();
                break;
            }
        }
    }
    public void Enable()
    {
        gameObject.SetActive(true);
    }
    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
