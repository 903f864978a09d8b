// Stand-in for the Digital Ruby sound manager, not the library: volumes, one-shot sounds and looping
// music, printed as they start.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRuby.SoundManagerNamespace
{
    public static class SoundManager
    {
        static readonly List<AudioSource> music = new List<AudioSource>();
        static float musicVolume = 1;
        public static float SoundVolume = 1;

        // Changes the volume of the music that is playing at once.
        public static float MusicVolume
        {
            get
            {
                return musicVolume;
            }
            set
            {
                musicVolume = value;
                music.ForEach(source => source.volume = value);
            }
        }

        public static void PlayOneShotSound(AudioSource source)
        {
            Console.WriteLine("Sound " + source.name + " at volume " + SoundVolume);
        }

        public static void PlayLoopingMusic(AudioSource source)
        {
            source.volume = musicVolume;
            source.isPlaying = true;
            music.Add(source);
            Console.WriteLine("Music " + source.name + " at volume " + musicVolume);
        }

        public static void StopLoopingMusic(AudioSource source)
        {
            source.isPlaying = false;
            music.Remove(source);
        }
    }
}
