/*
 * Plays sounds and music by name through the sound manager, looking up the matching AudioSource in
 * Sources by its object name. Instance finds the first AudioManager in the scene and keeps it; the
 * null check uses the engine's equality, so after a scene load it searches again.
 */
using System;
using UnityEngine;
using DigitalRuby.SoundManagerNamespace;

public class AudioManager : MonoBehaviour
{
    static private AudioManager _instance = null;
    // One source for each sound or music, found by its name.
    public AudioSource[] Sources;

    static public AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            }
            return _instance;
        }
    }

    public void PlaySound(string name)
    {
        SoundManager.PlayOneShotSound(Source(name));
    }

    public void PlayMusic(string name)
    {
        SoundManager.PlayLoopingMusic(Source(name));
    }

    public void StopMusic(string name)
    {
        SoundManager.StopLoopingMusic(Source(name));
    }

    AudioSource Source(string name)
    {
        // Gives null when no source has that name, and that null is passed on to the sound
        // manager.
        return Array.Find(Sources, source => source.name == name);
    }
}
