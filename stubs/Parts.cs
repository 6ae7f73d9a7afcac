// Stand-in for the Unity engine: the parts the game's scripts read (animator, sprites, camera, audio,
// resources, saved preferences). Nothing is drawn or played; each part keeps its state for readers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string _stateName;

        internal AnimatorStateInfo(string stateName)
        {
            _stateName = stateName;
        }

        public bool IsName(string name)
        {
            return _stateName == name;
        }
    }

    // No controller runs, so triggers and bools stay as set until reset; tests read them back.
    public class Animator : Behaviour
    {
        private readonly HashSet<string> _triggers = new HashSet<string>();
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private string _stateName = string.Empty;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_stateName);
        }

        /// <summary>
        /// The state changes at once and no transition runs; in Unity, Play takes effect at the
        /// animator's next update.
        /// </summary>
        public void Play(string stateName)
        {
            _stateName = stateName;
        }

        public void SetTrigger(string name)
        {
            _triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            _triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return _bools.TryGetValue(name, out value) && value;
        }

        /// <summary>
        /// Not part of Unity's Animator, which gives no way to read a trigger back.
        /// </summary>
        public bool IsTriggerSet(string name)
        {
            return _triggers.Contains(name);
        }
    }

    public class AnimationClip : Object
    {
    }

    // A blank placeholder: a name and a size in world units.
    public class Sprite : Object
    {
        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            bounds = new Bounds(size);
        }

        public Bounds bounds { get; private set; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Camera : Behaviour
    {
        public Camera()
        {
            orthographicSize = 5f;
        }

        public float orthographicSize { get; set; }

        // The first active camera in the scene.
        public static Camera main
        {
            get
            {
                // Any active object with a camera counts here, while Unity's Camera.main takes
                // only an enabled camera tagged MainCamera.
                foreach (GameObject gameObject in EngineLoop.Objects)
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    if (camera != null && gameObject.activeInHierarchy)
                        return camera;
                }
                return null;
            }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, even when the clip would have ended; Unity clears it
        /// when a non-looping clip finishes.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    // Text assets are read from Resources/<path>.csv beside the running program.
    public static class Resources
    {
        /// <summary>
        /// Only a TextAsset read from a .csv file loads, and any other type gives null, while Unity
        /// loads any asset type found in a Resources folder.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
                return null;
            return new TextAsset(File.ReadAllText(file)) as T;
        }
    }

    public static class Application
    {
        // PERSISTENT_DATA_PATH when set, else a folder under the user's local application data.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    // Kept in PlayerPrefs.json under persistentDataPath and written on every change.
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store;
        private static string _file;

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Current().Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Current().Ints[key] = value;
            Write();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Current().Strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Current().Strings[key] = value;
            Write();
        }

        public static void DeleteAll()
        {
            Current();
            _store = new Store();
            Write();
        }

        private static Store Current()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (_store == null || file != _file)
            {
                _file = file;
                _store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
            }
            return _store;
        }

        private static void Write()
        {
            File.WriteAllText(_file, JsonSerializer.Serialize(_store));
        }
    }
}
