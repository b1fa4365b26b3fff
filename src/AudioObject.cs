/*
 * Serializable struct tying an AudioKey to an AudioSource and a stored volume; Initialize records
 * the source's current volume as the reference value.
 */
using UnityEngine;

[System.Serializable]
public struct AudioObject
{
    [SerializeField] private AudioKey key;
    [SerializeField] private AudioSource source;
    [SerializeField] private float volume;
    public AudioKey Key
    {
        get
        {
            return key;
        }
        set
        {
            key = value;
        }
    }
    public AudioSource Source
    {
        get
        {
            return source;
        }
        set
        {
            source = value;
        }
    }
    public float Volume
    {
        get
        {
            return volume;
        }
        set
        {
            volume = value;
        }
    }
    /// <summary>
    /// Source must be assigned first. Because this is a struct, calling it on a copy leaves the
    /// original's Volume unchanged.
    /// </summary>
    public void Initialize()
    {
        Volume = Source.volume;
    }
}
