// A plain stand-in of the Unity engine (not Unity's code): application, screen, input, assets,
// sound, animation and the attributes the scripts use. What a person would see or hear is one
// printed line.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public static class Application
    {
        private static string persistentPath;

        /// <summary>The folder beside the built game, which holds Resources.</summary>
        public static string dataPath => Path.GetDirectoryName(new Uri(typeof(Application).Assembly.CodeBase).LocalPath);
        /// <summary>The files a build keeps as they are: dataPath/StreamingAssets.</summary>
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        /// <summary>
        /// Fixed to "Program" in this stub, whereas Unity returns the product name set in the
        /// project's Player settings.
        /// </summary>
        public static string productName => "Program";

        /// <summary>A folder under the user's home unless the host sets another.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = persistentPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", productName);
                Directory.CreateDirectory(path);
                return path;
            }
            // Unity's persistentDataPath is read-only; this stub lets the host set it.
            set => persistentPath = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Show("Log: " + message);
        public static void LogError(object message) => EngineHost.Show("Error: " + message);
    }

    public static class Screen
    {
        private static bool full = true;

        /// <summary>
        /// Fixed at 1366x768 until SetResolution is called, unlike Unity, which reports the actual
        /// window size.
        /// </summary>
        public static int width { get; private set; } = 1366;
        public static int height { get; private set; } = 768;

        public static bool fullScreen
        {
            get => full;
            set
            {
                full = value;
                EngineHost.Show("Screen: " + (value ? "full screen" : "windowed"));
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            full = fullscreen;
            EngineHost.Show($"Screen: {width}x{height}, " + (fullscreen ? "full screen" : "windowed"));
        }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) =>
            EngineHost.Show("Cursor: " + (texture == null ? "system" : texture.name + " (" + cursorMode + ")"));
    }

    /// <summary>The pointer, as the host sets it.</summary>
    public static class Input
    {
        private static readonly bool[] held = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => held[button];
        public static void SetMouseButton(int button, bool value) => held[button] = value;

        internal static void Reset()
        {
            Array.Clear(held, 0, held.Length);
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Screen pixels map one to one onto world units.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// Returns the point unchanged, whereas Unity's camera converts it through its projection
        /// and transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect == null ? 0 : rect.position.z);
            // Always true in this stub, whereas Unity returns false when the screen ray misses the
            // rectangle's plane.
            return true;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored in this stub, whereas Unity creates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>
        /// The file under dataPath/Resources with that path and any extension: an image as a
        /// Texture2D or Sprite named after it, other files as a TextAsset; null when there is none.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (new[] { ".png", ".jpg", ".jpeg" }.Contains(Path.GetExtension(file).ToLower()))
            {
                if (type == typeof(Sprite))
                    return new Sprite { name = name };
                return type.IsAssignableFrom(typeof(Texture2D)) ? new Texture2D(1, 1) { name = name } : null;
            }
            return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(File.ReadAllText(file)) { name = name } : null;
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }

        internal float Seconds { get; }
    }

    public class AsyncOperation
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            EngineHost.Show($"Sound: {name} at volume {volume:0.##}");
        }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) => EngineHost.Show($"Animation: {name} plays {stateName}");
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
