using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the map's events in order when the map starts.
/// </summary>
public class DialogsController : MonoBehaviour
{
    private static DialogsController instance;

    [SerializeField] private List<MapEvent> mapEvents;

    public static DialogsController Instance { get => instance; set => instance = value; }
    public List<MapEvent> MapEvents { get => mapEvents; set => mapEvents = value; }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Stops at the first event that fired, so one event fires per map load.
    /// </summary>
    public void Initialize()
    {
        for (int i = 0; i < MapEvents.Count; i++)
        {
            if (MapEvents[i].Initialize())
            {
                break;
            }
        }
    }
}
