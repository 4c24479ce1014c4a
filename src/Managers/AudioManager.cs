/*
 * Static sound service for the game. First use finds or creates one AudioManager and gives it a
 * looping music source and three pooled 2D one-shot sources. All AudioClips under Resources/Sounds
 * are loaded once into a static dictionary keyed by clip name. PlaySound borrows a pooled source,
 * plays at a world position, or makes a temporary source destroyed after a set time. Each play
 * call with an unknown name logs an error instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Managers
{
    public class AudioManager : MonoBehaviour
    {
        private static AudioManager instance;
        private const int MaxAudioSources = 3;

        private AudioSource musicSource;
        private AudioSource[] audioSources;
        /// <summary>
        /// Static, so the clips stay loaded when a new manager is built and Init does not reload
        /// them.
        /// </summary>
        private static Dictionary<string, AudioClip> audioClips;

        /// <summary>
        /// Creates an AudioManager on first use if none is found in the scene, and sets up the one
        /// found or made.
        /// </summary>
        static AudioManager Instance
        {
            get
            {
                // Unity's null check is also true for a destroyed object, so after the manager is
                // destroyed the next access finds or builds another and runs Init again.
                if (instance == null)
                {
                    instance = FindObjectOfType<AudioManager>();
                    if (instance == null)
                    {
                        instance = new GameObject("AudioManager").AddComponent<AudioManager>();
                    }
                    // Runs for a manager found in the scene too, adding its sources on first
                    // access.
                    instance.Init();
                }
                return instance;
            }
        }

        void Init()
        {
            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.playOnAwake = false;
            musicSource.loop = true;
            musicSource.spatialBlend = 0f;
            audioSources = new AudioSource[MaxAudioSources];
            for (int i = 0; i < audioSources.Length; i++)
            {
                audioSources[i] = gameObject.AddComponent<AudioSource>();
                audioSources[i].playOnAwake = false;
                audioSources[i].loop = false;
                audioSources[i].spatialBlend = 0f;
            }
            if (audioClips == null)
            {
                audioClips = new Dictionary<string, AudioClip>();
                var clips = Resources.LoadAll<AudioClip>("Sounds/");
                foreach (var clip in clips)
                {
                    // Two clips with the same name leave the later one in the dictionary.
                    audioClips[clip.name] = clip;
                }
            }
        }

        AudioSource GetFree2DAudioSource()
        {
            foreach (AudioSource source in audioSources)
            {
                if (!source.isPlaying) return source;
            }
            // All three sources busy gives null, and PlaySound then drops the sound.
            return null;
        }

        public static void PlayMusic(string fileName, float volume = 0.5f)
        {
            if (Instance == null) return;
            if (audioClips.ContainsKey(fileName))
            {
                AudioClip clip = audioClips[fileName];
                // Restarts only for a new clip or a stopped one; asking for the clip already
                // playing just updates the volume.
                if (Instance.musicSource.clip != clip || (Instance.musicSource.clip == clip && !Instance.musicSource.isPlaying))
                {
                    Instance.musicSource.clip = clip;
                    Instance.musicSource.Play();
                }
                Instance.musicSource.volume = volume;
            }
            else
            {
                Debug.LogError(string.Format("Не загружен аудио клип \"{0}\"", fileName));
            }
        }

        public static void StopMusic()
        {
            // Goes through Instance, so calling it first creates the manager.
            Instance.musicSource.Stop();
        }

        public static void PlaySound(string fileName, float volume = 1f)
        {
            if (Instance == null) return;
            if (audioClips.ContainsKey(fileName))
            {
                AudioSource freeSound = Instance.GetFree2DAudioSource();
                if (freeSound != null)
                {
                    freeSound.PlayOneShot(audioClips[fileName], volume);
                }
            }
            else
            {
                Debug.LogError(string.Format("Не загружен аудио клип \"{0}\"", fileName));
            }
        }

        public static void PlaySound(string fileName, Vector3 position, float volume = 1f)
        {
            if (Instance == null) return;
            if (audioClips.ContainsKey(fileName))
            {
                AudioSource.PlayClipAtPoint(audioClips[fileName], position, volume);
            }
            else
            {
                Debug.LogError(string.Format("Не загружен аудио клип \"{0}\"", fileName));
            }
        }

        /// <summary>
        /// Needs all three arguments: a call such as PlaySound(name, 1) binds to the volume
        /// overload above.
        /// </summary>
        public static void PlaySound(string fileName, float duration, float volume)
        {
            if (Instance == null) return;
            if (audioClips.ContainsKey(fileName))
            {
                AudioSource soundSource = new GameObject("TempAudioSource").AddComponent<AudioSource>();
                soundSource.volume = volume;
                soundSource.spatialBlend = 0f;
                soundSource.clip = audioClips[fileName];
                soundSource.Play();
                // The object is destroyed after duration seconds whatever the clip length, so a
                // shorter duration cuts the clip off.
                Destroy(soundSource.gameObject, duration);
            }
            else
            {
                Debug.LogError(string.Format("Не загружен аудио клип \"{0}\"", fileName));
            }
        }
    }
}
