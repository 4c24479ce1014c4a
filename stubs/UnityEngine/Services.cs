// Stand-in for the Unity engine's services (UnityEngine, UnityEngine.SceneManagement): time,
// PlayerPrefs kept in a file, the console, touch and mouse input, Resources and the scene manager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled; inside FixedUpdate the fixed step.</summary>
        public static float deltaTime { get { return Engine.inFixedUpdate ? Engine.FrameTime : Engine.frameDelta; } }
        public static float time { get { return (float)Engine.time; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
    }

    /// <summary>Ints kept in a file (Engine.PrefsFile), written at every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;
        private static string loadedFrom;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loadedFrom != Engine.PrefsFile)
                {
                    values = new Dictionary<string, int>();
                    loadedFrom = Engine.PrefsFile;
                    if (File.Exists(loadedFrom))
                    {
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int eq = line.LastIndexOf('=');
                            if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(loadedFrom, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log", message?.ToString()); }
        public static void LogError(object message) { Engine.Print("error", message?.ToString()); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>A tap is a touch in phase Began for one frame; the mouse is moved by the host.</summary>
    public static class Input
    {
        private static Touch[] current = new Touch[0];

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return current; } }
        public static Vector3 mousePosition { get; set; }

        /// <summary>The host's finger: touches the screen at this point during the next frame.</summary>
        public static void Tap(Vector2 screenPoint)
        {
            current = new[] { new Touch { fingerId = 0, position = screenPoint, phase = TouchPhase.Began } };
        }

        internal static void EndFrame() { current = new Touch[0]; }

        internal static void Clear()
        {
            current = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public static class Resources
    {
        /// <summary>Reads the folder under the output's Resources; AudioClips are one a file.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // Any type other than AudioClip yields an empty array here, while Unity loads every
            // asset of the requested type found under that Resources path.
            if (typeof(T) == typeof(AudioClip) && Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    found.Add((T)(Object)new AudioClip { name = Path.GetFileNameWithoutExtension(file) });
                }
            }
            return found.ToArray();
        }
    }

    public class AudioClip : Object { }

    /// <summary>A device stand-in: playing prints the clip's name. A looping source plays until Stop; a one-shot ends at once.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        private bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = loop;
            Engine.Print(loop ? "music" : "sound", clip?.name);
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            Engine.Print("sound", oneShot?.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            Engine.Print("sound", clip?.name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return Engine.SceneName(buildIndex); } }
    }

    /// <summary>Loads are queued and done at the end of the frame.</summary>
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.SceneCount; } }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
        public static void LoadScene(int sceneBuildIndex) { Engine.QueueLoad(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.QueueLoad(Engine.SceneIndex(sceneName)); }
        public static void LoadSceneAsync(int sceneBuildIndex) { Engine.QueueLoad(sceneBuildIndex); }
        public static void LoadSceneAsync(string sceneName) { Engine.QueueLoad(Engine.SceneIndex(sceneName)); }
    }
}
