/*
 * Keeps one audio player alive across scene loads and plays or stops its configured sounds by
 * name. In Awake the first instance becomes Instance and gives each Sound its own AudioSource,
 * copying over the clip, volume, pitch and loop settings. Any later instance destroys itself.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    public static AudioManager Instance;

    void Awake()
    {
        
        DontDestroyOnLoad(this);

        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Play (string name)
    {
        // With duplicate names, Array.Find returns the first match.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }

    public void Stop (string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Stop();
    }



}
