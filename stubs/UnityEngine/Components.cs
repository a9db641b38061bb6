// Stand-in for the Unity engine: the built-in components and assets that the game uses, with
// blank placeholder art, and the engine's services (resources, saved preferences, input, gizmos,
// logging, and the sign-in and leaderboard service).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class RuntimeAnimatorController : Object { }
    public class Material : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Vector2 size;
    }

    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        // Screen units are world units here.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AnimationCurve
    {
        /// <summary>
        /// Ignores its four arguments and gives an empty curve, while Unity's AnimationCurve.Linear
        /// makes a straight line between the two given keys.
        /// </summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve();
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];
        public Material material;
        public AnimationCurve widthCurve;
        public bool useWorldSpace;
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
        /// <summary>
        /// Scales the radius by x alone, while Unity scales a circle collider by the larger of the
        /// absolute x and y scales.
        /// </summary>
        internal float worldRadius => radius * Math.Abs(transform.lossyScale.x);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Resources
    {
        // A TextAsset is read from the program's Resources folder; art is a blank placeholder
        // named by the path asked for.
        public static T Load<T>(string path) where T : Object, new()
        {
            if (typeof(T) != typeof(TextAsset))
                return new T { name = path };
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
        }

        // The only untyped assets that the game loads are animator controllers.
        public static Object Load(string path) => Load<RuntimeAnimatorController>(path);
    }

    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values;

        // Kept in the file named by PLAYERPREFS_FILE, else PlayerPrefs.txt in the working directory.
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? File.ReadAllLines(loadedFrom).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? int.Parse(v) : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void SetString(string key, string value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Input
    {
        static bool held, down, up;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// These three ignore the button number and read the one state set by Set, while Unity
        /// keeps separate state for each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
        public static bool GetMouseButton(int button) => held;

        internal static void Set(Vector3 position, bool button)
        {
            mousePosition = position;
            down = button && !held;
            up = !button && held;
            held = button;
        }

        internal static void EndFrame() => down = up = false;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine("gizmo line " + (Vector2)from + " to " + (Vector2)to);
        public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine("gizmo sphere " + (Vector2)center + " radius " + radius);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    // The sign-in and leaderboard service: the local user signs in at once, and reported
    // scores are logged.
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("score " + score + " reported to leaderboard " + board);
            callback(localUser.authenticated);
        }
    }

    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
