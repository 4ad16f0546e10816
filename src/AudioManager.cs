/*
 * Keeps one persistent AudioManager that owns an AudioSource for each configured Sound and plays
 * sounds by name. Awake connects each Sound to its own source and to the shared mixer group. Play
 * looks the Sound up and applies a random volume and pitch around its base values.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioMixerGroup mixerGroup;
    public Sound[] sounds;

    public static string[] barks = new string[] {"Bark1", "Bark2", "Bark3", "Bark4", "Bark5"};

    private void Awake()
    {
        // A second copy is destroyed, so only the first instance survives scene loads.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.loop = s.loop;

            s.source.outputAudioMixerGroup = mixerGroup;
        }
    }

    void Start()
    {
        Play("BGMusic");
    }

    public void Play(string sound)
    {
        Sound s = Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }

        // The variance is a total spread centred on 1. For example, volume 0.75 with variance 0.1
        // gives 0.7125 to 0.7875.
        s.source.volume = s.volume * (1f + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f));
        s.source.pitch = s.pitch * (1f + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f));
        s.source.Play();
    }

    public void CancelSound(string sound)
    {
        Sound s = Array.Find(sounds, item => item.name == sound);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!");
            return;
        }
        s.source.Stop();
    }

    public static string GetRandomBark()
    {
        // Integer Range excludes its maximum, so r runs from 0 to barks.Length minus 1.
        int r = UnityEngine.Random.Range(0, barks.Length);
        return barks[r];    
    }
}
