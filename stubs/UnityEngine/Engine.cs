// Stand-in for the Unity engine's components and services of the player (colliders, renderers, sprites, animators,
// audio, camera, time, input, screen, debug log, application, PlayerPrefs): what the scripts call, nothing drawn or played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        // True while this collider overlaps one on a layer of the mask (contacts of the last physics step)
        public bool IsTouchingLayers(int layerMask = -1)
        {
            return Host.Touching(this, layerMask);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public bool enabled = true;
    }

    // Remembers its parameters so that they can be read back
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        [NonSerialized] readonly List<string> triggers = new List<string>();

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
        /// <summary>
        /// Triggers pile up in a list that nothing reads or clears; in Unity a trigger stays set
        /// until a transition uses it or ResetTrigger clears it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Returns true and plays nothing; Unity plays the named clip and returns false when it
        /// cannot be played.
        /// </summary>
        public bool Play(string animation)
        {
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // Prints what it would play; nothing while the listener is muted
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (AudioListener.volume > 0)
            {
                Console.WriteLine("sound: " + clip.name + " (pitch " + pitch.ToString("0.##") + ", volume " + (volumeScale * volume).ToString("0.##") + ")");
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;

        // The camera tagged MainCamera
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.objects)
                {
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null)
                    {
                        return g.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 viewport = ScreenToViewportPoint(position);
            float height = orthographicSize * 2;
            float width = height * Screen.width / Screen.height;
            return transform.position + new Vector3((viewport.x - 0.5f) * width, (viewport.y - 0.5f) * height, position.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size that code may overwrite; Unity's Screen.width and Screen.height
        /// are read-only and follow the real display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    // Set by the host each frame
    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    // The frame's input, set by the host
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseDown;
        internal static bool mouseUp;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 is ever reported here, unlike Unity, which also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void Clear()
        {
            keysDown.Clear();
            mouseDown = false;
            mouseUp = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, whereas Unity reports the platform the game actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        // No browser: prints the address
        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }

        // Ends the host's loop
        public static void Quit()
        {
            Host.quit = true;
        }
    }

    // Kept in a file (WALKSTARWALK_PREFS, else prefs under the user's application data), so the next start sees it
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("WALKSTARWALK_PREFS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WalkStarWalk", "prefs");
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, object>();
                    if (File.Exists(loadedFrom))
                    {
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            string[] parts = line.Split('\t', 3);
                            values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2]) : parts[0] == "f" ? float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture) : (object)parts[2];
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Every set rewrites the whole file at once, unlike Unity, which writes PlayerPrefs to
        /// disk on quit or on PlayerPrefs.Save.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                lines.Add(kind + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedFrom)));
            File.WriteAllLines(loadedFrom, lines);
        }

        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
