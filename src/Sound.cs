/*
 * Inspector settings for one named clip; AudioManager creates its AudioSource and stores it in
 * source.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    #region Fields
    public string name;

    public AudioClip clip;

    [Range(0,1)]
    public float volume;
    [Range(.1f,1)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;

    public bool loop;
    #endregion
}
