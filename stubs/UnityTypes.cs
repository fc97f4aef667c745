// Stand-in for the rest of the Unity engine API that the scripts call (Unity is not rebuilt): math
// types, screen and an orthographic camera, sprites and textures (decoding by StbImageSharp, PNG
// encoding by StbImageWriteSharp), PlayerPrefs in memory, Random, Debug, Resources, Application, WWW,
// scene loads and the cursor. Two device-side services are not rebuilt and print what they get:
// Social (the Game Center sign-in service) and the Android bridge (AndroidJavaClass/Object).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2})");
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3();
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public Vector2 size => new Vector2(width, height);
    }

    public struct Bounds
    {
        public Vector3 min, max;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color green => new Color(0, 1, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color operator /(Color c, float d) => new Color(c.r / d, c.g / d, c.b / d, c.a / d);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at a portrait 1080 by 1920 and writable, while Unity reports the device's screen.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    /// <summary>Orthographic projection only.</summary>
    public class Camera : MonoBehaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first active Camera found, while Unity picks the enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>
        /// Ignores any camera rotation, unlike Unity. With size 5, k = 1920 / 10 = 192 pixels a
        /// unit, so world x 0.5 seen from a camera at x 0 lands at 0.5 * 192 + 540 = 636.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float k = Screen.height / (2 * orthographicSize);
            var c = transform.position;
            return new Vector3((p.x - c.x) * k + Screen.width / 2f, (p.y - c.y) * k + Screen.height / 2f, p.z - c.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public Bounds bounds;

        /// <summary>Bounds in world units, 100 pixels a unit, around the pivot.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            float w = rect.width / 100, h = rect.height / 100;
            return new Sprite { bounds = new Bounds { min = new Vector3(-pivot.x * w, -pivot.y * h, 0), max = new Vector3((1 - pivot.x) * w, (1 - pivot.y) * h, 0) } };
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
        byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        /// <summary>Null when the bytes are no image.</summary>
        internal static Texture2D decode(byte[] data)
        {
            try
            {
                var image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                return new Texture2D(image.Width, image.Height) { pixels = image.Data };
            }
            catch (InvalidOperationException) { return null; }
        }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from the Resources folder beside the program, any extension; null when missing.</summary>
        public static Object Load(string path)
        {
            // Every matching file becomes a TextAsset read from disk, while Unity loads the asset
            // from the build in its own type.
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, while Unity writes prefs to disk; Host.Reset does not clear them
        /// either.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

        /// <summary>max included.</summary>
        public static float Range(float min, float max) => min + random.Next(0x1000001) / (float)0x1000000 * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public sealed class DisallowMultipleComponent : Attribute { }

    public sealed class HideInInspector : Attribute { }

    public class WaitForEndOfFrame { }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;

        /// <summary>The device's browser is not rebuilt: prints the URL.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    /// <summary>A real GET in the background: http(s) through HttpClient, file:// from disk.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        byte[] bytes = new byte[0];
        volatile bool done;

        public WWW(string url)
        {
            Task.Run(() =>
            {
                try { bytes = url.StartsWith("file://") ? File.ReadAllBytes(url.Substring(7)) : client.GetByteArrayAsync(url).Result; }
                catch (Exception e) { error = (e.InnerException ?? e).Message; }
                done = true;
            });
        }

        public bool isDone => done;
        public string error { get; private set; }
        public string text => Encoding.UTF8.GetString(bytes);
        /// <summary>
        /// Unity's WWW gives a small question-mark texture for bytes that are not an image, instead
        /// of null.
        /// </summary>
        public Texture2D texture => Texture2D.decode(bytes);

        public void Dispose() => bytes = null;
    }

    /// <summary>The sign-in service is not rebuilt: the local player is signed in, and each call prints what it got.</summary>
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("Social Authenticate");
                callback(true);
            }
        }

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social ReportScore " + score + " " + board);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Social ReportProgress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
            callback(true);
        }

        public static void ShowLeaderboardUI() => Console.WriteLine("Social ShowLeaderboardUI");
        public static void ShowAchievementsUI() => Console.WriteLine("Social ShowAchievementsUI");
    }

    /// <summary>The Android side is a device, not rebuilt: each call prints the class, the method and its arguments.</summary>
    public class AndroidJavaObject
    {
        protected string cls;

        protected AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            cls = className;
            print("new", args);
        }

        public void Call(string methodName, params object[] args) => print(methodName, args);

        protected void print(string method, object[] args) =>
            Console.WriteLine("Android " + cls + " " + method + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");

        public override string ToString() => cls;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { cls = className; }

        /// <summary>
        /// Whatever the field, returns a new AndroidJavaClass named class.field, so only an
        /// AndroidJavaObject or AndroidJavaClass type argument casts; Unity reads the static
        /// field's real value.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            print("GetStatic", new object[] { fieldName });
            return (T)(object)new AndroidJavaClass(cls + "." + fieldName);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys every object not kept by DontDestroyOnLoad and prints the scene's name (scenes are not written).</summary>
        public static void LoadScene(string sceneName) => Host.loadScene(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A click: a host reaches it through SendMessage("Press").</summary>
        void Press() => onClick.Invoke();
    }
}
