/*
 * Plays short sound effects from Resources/Audios through one AudioSource, caching each loaded
 * AudioClip by its name. The constructor registers the single instance, and Start fetches the
 * AudioSource that RequireComponent guarantees; the static Mute, UnMute and PlayOnShoot all use
 * that source, so they need Start to have run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityUtilities;

namespace UnityFramework.Utilites
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioManager : MonoBehaviour
    {
        private const string AudioPath = "Audios/";
        private static AudioManager _instance;
        private AudioSource _source;

        private Dictionary<string, AudioClip> _audioCache;

        /// <summary>
        /// A second construction throws, so only the first component ever becomes the instance.
        /// </summary>
        public AudioManager()
        {
            if (_instance != null)
            {
                throw new TypeInitializationException(GetType().FullName, new Exception("AudioManager should have only one instance."));
            }
            _instance = this;
            _audioCache = new Dictionary<string, AudioClip>();
        }

        public static void Mute()
        {
            CheckInstance();
            _instance._source.mute = true;
        }

        public static void UnMute()
        {
            CheckInstance();
            _instance._source.mute = false;
        }

        public static void PreLoad(params string[] audios)
        {
            CheckInstance();
            for (int i = 0; i < audios.Length; i++)
            {
                // Assignment replaces any cached clip; a name with no asset loads as null and that
                // null is cached.
                _instance._audioCache[audios[i]] = Resources.Load<AudioClip>(AudioPath + audios[i]);
            }
        }

        public static void PlayOnShoot(string audio, float volume = 1)
        {
            // Loads on first use, so a clip not passed to PreLoad costs a Resources.Load on its
            // first play.
            if (!_instance._audioCache.ContainsKey(audio))
            {
                _instance._audioCache[audio] = Resources.Load<AudioClip>(AudioPath + audio);
            }
            _instance._source.PlayOneShot(_instance._audioCache[audio], volume);
        }

        private static void CheckInstance()
        {
            if (_instance == null)
            {
                throw new Exception("Audio Manager need instance first.");
            }
        }

        void Start()
        {
            _source = GetComponent<AudioSource>();
        }
    }
}
