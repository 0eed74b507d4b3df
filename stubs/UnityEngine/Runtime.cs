// Stand-in for the Unity engine (not Unity): time, input, logging, saves, resources, application,
// and the rendering and audio components, with only the members the game's scripts call. Nothing
// is drawn or played; audio records what plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;
        internal static bool s_Button, s_ButtonUp;
        internal static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 can report a release here, unlike Unity, which reports the other buttons
        /// too.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_ButtonUp; }
        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

        internal static void EndFrame()
        {
            s_ButtonUp = false;
            s_KeysUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            s_Button = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed, writable 540 by 960 screen, unlike Unity, where width and height are read-only
        /// and come from the device.
        /// </summary>
        public static int width = 540;
        public static int height = 960;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadSceneAsync(name); }

        /// <summary>
        /// Records and logs the address; unlike Unity, nothing is opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Engine.Log("Open URL: " + url);
        }

        /// <summary>
        /// Only sets a flag, unlike Unity, where the player closes.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Log("Application.Quit");
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>A prefab the game's start registered under the name, else Resources/&lt;name&gt;.json beside the game.</summary>
        public static Object Load(string path)
        {
            GameObject prefab = Engine.LoadPrefab(path);
            if (prefab != null)
            {
                return prefab;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }
    }

    /// <summary>Saves kept in a JSON file, so that they survive a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values = new Dictionary<string, string>();
        static string s_Path;

        internal static void Open(string path)
        {
            s_Path = path;
            s_Values = path != null && File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        static string Get(string key, char type)
        {
            string v;
            return s_Values.TryGetValue(key, out v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
        }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }

        public static void SetInt(string key, int value) { s_Values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { s_Values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { s_Values[key] = "s:" + value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void Save()
        {
            if (s_Path != null)
            {
                File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Values));
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Cameras)
                {
                    if (c.CompareTag("MainCamera") && c.isActiveAndEnabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// Treats every camera as orthographic and unrotated, even when orthographic is false,
        /// unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, p.z);
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;

        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public string sortingLayerName = "Default";
        [NonSerialized] Material m_Instance;

        /// <summary>The renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (m_Instance == null || m_Instance.name != sharedMaterial.name)
                {
                    m_Instance = new Material(sharedMaterial);
                }
                return m_Instance;
            }
        }

        /// <summary>A unit quad or sprite scaled by the transform.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(texture.name); }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>
        /// The format and mipChain arguments are ignored, unlike Unity, where they shape the
        /// texture.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Copies no pixels, unlike Unity, which reads them from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>Nothing is drawn, so the image is an empty JPEG: start and end markers only.</summary>
        public byte[] EncodeToJPG(int quality) { return new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }; }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Emits nothing, unlike Unity's ParticleSystem.
        /// </summary>
        public void Play() { }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Nothing reaches a screen.</summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Silent: records what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public static readonly List<string> Played = new List<string>();

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public void Play()
        {
            if (clip != null)
            {
                Played.Add(clip.name);
            }
        }

        public void Stop() { }
        public void Pause() { }
        public void UnPause() { }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null)
            {
                Played.Add(oneShot.name);
            }
        }
    }

    public class WWWForm
    {
        /// <summary>
        /// Adds no field, unlike Unity, so the form stays empty.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { }
    }
}
