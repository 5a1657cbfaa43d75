// Stand-in of the Unity engine (not the real Unity): logging, time, screen, input, assets, camera and the other small engine types.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) { Application.__Log(message, "", LogType.Log); }
        public static void LogWarning(object message) { Application.__Log(message, "", LogType.Warning); }
        public static void LogError(object message) { Application.__Log(message, "", LogType.Error); }
        public static void LogException(Exception exception)
        {
            Application.__Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
        /// <summary>
        /// Does nothing here; in Unity it clears the on-screen developer console of a development
        /// build.
        /// </summary>
        public static void ClearDeveloperConsole() { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        /// <summary>Every Debug message, after it is printed to the console (stdout).</summary>
        public static event LogCallback logMessageReceived;
        public static int targetFrameRate = -1;

        internal static void __Log(object message, string stackTrace, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text + (string.IsNullOrEmpty(stackTrace) ? "" : "\n" + stackTrace));
            logMessageReceived?.Invoke(text, stackTrace, type);
        }

        internal static void __Reset() { logMessageReceived = null; targetFrameRate = -1; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1136;
        public static int height { get; private set; } = 640;
        /// <summary>
        /// fullscreen is ignored and the new size applies at once; Unity applies a resolution
        /// change at the end of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Input
    {
        /// <summary>Set by the host to the point of the last click or drag.</summary>
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Kept in memory only; Unity reads and writes the system clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    /// <summary>Persists to the JSON file EngineHost.PlayerPrefsPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> __data;
        static string __path;

        static Dictionary<string, object> Data
        {
            get
            {
                if (__data == null || __path != EngineHost.PlayerPrefsPath)
                {
                    __path = EngineHost.PlayerPrefsPath;
                    __data = File.Exists(__path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(__path)) : null;
                    __data = __data ?? new Dictionary<string, object>();
                }
                return __data;
            }
        }

        static void Set(string key, object value) { Data[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out object v) ? Convert.ToInt32(v) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Data.TryGetValue(key, out object v) ? Convert.ToSingle(v) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out object v) ? Convert.ToString(v) : defaultValue; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void Save() { File.WriteAllText(EngineHost.PlayerPrefsPath, JsonConvert.SerializeObject(Data, Formatting.Indented)); }
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] bytes) { this.bytes = bytes; text = System.Text.Encoding.UTF8.GetString(bytes); }
    }

    public class Sprite : Object { Sprite() { } }

    public class Texture : Object
    {
        public int width = 256, height = 256;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> __properties = new Dictionary<string, object>();
        public Texture mainTexture;
        Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; __properties = new Dictionary<string, object>(source.__properties); }
        public void SetFloat(string name, float value) { __properties[name] = value; }
        public void SetVector(string name, Vector4 value) { __properties[name] = value; }
        internal static Material __New(string name) { return new Material { name = name }; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        /// <summary>
        /// Returns the shared material itself and makes a new one only when none is set; Unity's
        /// getter gives the renderer its own copy on first access, so changes do not reach other
        /// renderers sharing it.
        /// </summary>
        public Material material { get { return sharedMaterial ?? (sharedMaterial = Material.__New(name)); } set { sharedMaterial = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class Collider : Component
    {
        /// <summary>World-space box of the collider (set from the view's JSON).</summary>
        public Bounds bounds;
    }

    /// <summary>An upright capsule standing on its transform's position.</summary>
    public class CapsuleCollider : Collider
    {
        public float radius, height;
    }

    public static class Physics
    {
        /// <summary>
        /// The active colliders of the mask's layers that the ray enters within maxDistance (not those it starts in, as in Unity);
        /// a collider is its bounds, a capsule the upright box around it.
        /// </summary>
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask)
        {
            int count = 0;
            foreach (GameObject root in Runtime.roots.ToArray())
                foreach (Collider c in root.GetComponentsInChildren<Collider>())
                {
                    if (count == results.Length || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                    var capsule = c as CapsuleCollider;
                    Bounds b = capsule == null ? c.bounds : new Bounds(capsule.transform.position + new Vector3(0, capsule.height / 2, 0),
                        new Vector3(2 * capsule.radius, capsule.height, 2 * capsule.radius));
                    if (!b.Contains(ray.origin) && __Enter(b, ray) <= maxDistance) results[count++] = new RaycastHit { collider = c };
                }
            return count;
        }

        /// <summary>Distance along the ray at which it enters the box (infinity when it misses).</summary>
        static float __Enter(Bounds b, Ray ray)
        {
            float enter = 0, exit = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { b.center.x - b.size.x / 2, b.center.y - b.size.y / 2, b.center.z - b.size.z / 2 };
            float[] max = { b.center.x + b.size.x / 2, b.center.y + b.size.y / 2, b.center.z + b.size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return float.PositiveInfinity;
                    continue;
                }
                float t0 = (min[i] - o[i]) / d[i], t1 = (max[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t0, t1));
                exit = Math.Min(exit, Math.Max(t0, t1));
            }
            return enter <= exit ? enter : float.PositiveInfinity;
        }
    }

    public static class LayerMask
    {
        static readonly List<string> __layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Hero", "Hidden" };
        public static int NameToLayer(string layerName) { return __layers.IndexOf(layerName); }
    }

    /// <summary>A clip's animation event: functionName is sent to the object's scripts `time` s after Play(state).</summary>
    [Serializable]
    public class AnimatorStateEvent
    {
        public string state;
        public float time;
        public string functionName;
    }

    /// <summary>Records the state played; no clips, only their animation events (set in the view JSON: "events").</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] public int lastStateHash, lastTriggerHash;
        public AnimatorStateEvent[] events = new AnimatorStateEvent[0];
        [NonSerialized] float __stateTime;
        /// <summary>
        /// string.GetHashCode can differ from one run to the next on .NET Core, so a hash is only
        /// good within one run; Unity's StringToHash gives the same value every time.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }
        public void Play(string stateName) { Play(StringToHash(stateName)); }
        public void Play(int stateNameHash) { lastStateHash = stateNameHash; __stateTime = 0; }
        /// <summary>
        /// Only records the id; with no state machine, no transition follows as it would in Unity.
        /// </summary>
        public void SetTrigger(int id) { lastTriggerHash = id; }

        internal void __Step(float deltaTime)
        {
            float before = __stateTime;
            __stateTime += deltaTime;
            int state = lastStateHash;
            foreach (var e in events)
                if (lastStateHash == state && StringToHash(e.state) == state && before <= e.time && e.time < __stateTime)
                    foreach (var c in gameObject.__components.ToArray())
                        if (c is MonoBehaviour mb && !mb.__destroyed) Runtime.Send(mb, e.functionName);
        }
    }

    /// <summary>Screen/camera maths are identity-simple: world = screen = UI coordinates, seen through the camera's transform.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic;
        public Texture targetTexture;
        public static Camera main
        {
            get
            {
                foreach (var b in Runtime.behaviours)
                    if (b is Camera c && c.isActiveAndEnabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        /// <summary>
        /// The point in the camera's space (its position, then yaw, pitch and roll undone; the screen's centre is 0 as the UI's);
        /// an orthographic camera shows orthographicSize world units over half its target's (else the screen's) height.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position, e = transform.localEulerAngles * Mathf.Deg2Rad;
            float sx = Mathf.Sin(e.x), cx = Mathf.Cos(e.x), sy = Mathf.Sin(e.y), cy = Mathf.Cos(e.y), sz = Mathf.Sin(e.z), cz = Mathf.Cos(e.z);
            p = new Vector3(p.x * cy - p.z * sy, p.y, p.x * sy + p.z * cy);
            p = new Vector3(p.x, p.y * cx + p.z * sx, p.z * cx - p.y * sx);
            p = new Vector3(p.x * cz + p.y * sz, p.y * cz - p.x * sz, p.z);
            // A perspective camera gets no projection and the camera-space point is returned as
            // is; Unity divides by depth and the field of view and returns pixels.
            if (!orthographic) return p;
            float scale = (targetTexture != null ? targetTexture.height : Screen.height) / 2f / orthographicSize;
            return new Vector3(p.x * scale, p.y * scale, p.z);
        }

        /// <summary>
        /// Returns the point unchanged whatever the camera; Unity maps it back through the camera's
        /// projection and transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera and the rect's rotation and scale are ignored, and the call always
            // succeeds; Unity projects the point through the camera onto the rect's plane and can
            // return false.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return rect.rect.Contains(screenPoint - (Vector2)rect.position);
        }
    }

    /// <summary>The Android bridge: calls go to EngineHost.AndroidCall (the platform stand-in).</summary>
    public class AndroidJavaObject
    {
        readonly string __className;
        public AndroidJavaObject(string className, params object[] args) { __className = className; }
        public void Call(string methodName, params object[] args) { EngineHost.AndroidCall?.Invoke(__className, methodName, args); }
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // Only an AndroidJavaObject field gives a value, an object named after the class and
            // field; any other type gives its default, where Unity reads the Java field.
            return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(__className + "." + fieldName) : default(FieldType);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
