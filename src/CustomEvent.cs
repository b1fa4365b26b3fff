/*
 * Serializable pair of a name and a UnityEvent; AnimationEvents fires it by list index, or by an
 * exact match on Name where only the first match fires.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class CustomEvent
{
    [SerializeField] private string name;
    [Space]
    [SerializeField] private UnityEvent mainEvent;

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }
    public UnityEvent MainEvent
    {
        get
        {
            return mainEvent;
        }
        set
        {
            mainEvent = value;
        }
    }
}
