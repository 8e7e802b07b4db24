// Stand-in for the Unity engine: UnityEngine.AudioSource (no sound device; keeps what it played), headless.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;

        /// <summary>Not a Unity API: every clip played, by Play and PlayOneShot, in order.</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        [field: NonSerialized]
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            if (clip != null)
            {
                Played.Add(clip);
            }
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            Played.Add(clip);
        }
    }
}
