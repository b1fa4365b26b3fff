using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by key and applies the current player's volumes.
/// </summary>
public class AudioController : MonoBehaviour
{
    private static AudioController instance;

    [SerializeField] private List<AudioObject> sounds;
    [SerializeField] private AudioSource music;

    public static AudioController Instance { get => instance; set => instance = value; }
    public List<AudioObject> Sounds { get => sounds; set => sounds = value; }
    public AudioSource Music { get => music; set => music = value; }

    /// <summary>
    /// Each sound keeps its source's own volume as its base; AudioObject is a struct, so the
    /// initialized copy is stored back.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        for (int i = 0; i < Sounds.Count; i++)
        {
            AudioObject sound = Sounds[i];
            sound.Initialize();
            Sounds[i] = sound;
        }
    }

    public static void PlaySound(AudioKey key)
    {
        for (int i = 0; i < Instance.Sounds.Count; i++)
        {
            if (Instance.Sounds[i].Key == key)
            {
                Instance.Sounds[i].Source.Play();
            }
        }
    }

    /// <summary>
    /// Music plays at the player's music volume, each sound at its base volume times the player's
    /// sound volume.
    /// </summary>
    public static void Refresh()
    {
        Instance.Music.volume = PlayerController.Instance.CurrentPlayerData.MusicVolume;
        for (int i = 0; i < Instance.Sounds.Count; i++)
        {
            Instance.Sounds[i].Source.volume = Instance.Sounds[i].Volume * PlayerController.Instance.CurrentPlayerData.SoundVolume;
        }
    }
}
