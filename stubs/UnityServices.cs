// Stand-in for the Unity engine's static services: Time (a fixed frame step from UnityHost), Input
// (key and mouse state that the host sets frame by frame; "Cancel" is Escape), PlayerPrefs (saved
// for real as JSON in the folder that UNITY_PLAYERPREFS_DIR names, else a fresh temporary folder),
// JsonUtility (Unity's rules, handed on to Newtonsoft.Json), SceneManager, Application, Screen,
// SystemInfo, QualitySettings, Resources, Debug, the yield instructions, WWW and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This sums the host's frame steps, so it moves only when a frame is stepped; in Unity it
        /// follows the real clock.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            unscaledTime += step;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }
        internal static void LevelLoaded() => timeSinceLevelLoad = 0;
        internal static void Reset()
        {
            timeScale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = timeSinceLevelLoad = 0; frameCount = 0;
        }
    }

    public enum KeyCode { Space = 32, A = 97, H = 104, M = 109, Escape = 27, Mouse0 = 323 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> thisFrame = new HashSet<KeyCode>(), lastFrame = new HashSet<KeyCode>();

        /// <summary>Host-facing: holds or releases a key from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
        /// <summary>Host-facing: holds or releases a mouse button (a finger on the screen) from the next frame on.</summary>
        public static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);

        internal static void NextFrame() { lastFrame = thisFrame; thisFrame = new HashSet<KeyCode>(held); }
        internal static void Reset() { held.Clear(); thisFrame.Clear(); lastFrame.Clear(); }

        public static bool GetKey(KeyCode key) => thisFrame.Contains(key);
        public static bool GetKeyDown(KeyCode key) => thisFrame.Contains(key) && !lastFrame.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !thisFrame.Contains(key) && lastFrame.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        /// <summary>
        /// Only "Cancel" is mapped here, to Escape, and any other name gives false; Unity reads the
        /// Input Manager and throws an ArgumentException for a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Cancel" && GetKeyDown(KeyCode.Escape);
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        static Store store;
        static string file;
        static readonly string freshDir = Path.Combine(Path.GetTempPath(), "playerprefs-" + Guid.NewGuid().ToString("N"));

        static Store Data
        {
            get { if (store == null) Reload(); return store; }
        }

        /// <summary>The file the values are saved in.</summary>
        public static string FilePath
        {
            get
            {
                if (file == null)
                {
                    string dir = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_DIR");
                    if (string.IsNullOrEmpty(dir)) dir = freshDir;
                    Directory.CreateDirectory(dir);
                    file = Path.Combine(dir, "playerprefs.json");
                }
                return file;
            }
        }

        /// <summary>Forgets what was not saved and reads the file again, as a new launch does.</summary>
        internal static void Reload()
        {
            file = null;
            store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data));
        public static void DeleteAll() { store = new Store(); }
        public static int GetInt(string key, int defaultValue) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static string GetString(string key, string defaultValue) => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static void SetInt(string key, int value) => Data.ints[key] = value;
        public static void SetFloat(string key, float value) => Data.floats[key] = value;
        public static void SetString(string key, string value) => Data.strings[key] = value;
    }

    public static class JsonUtility
    {
        // Unity serializes fields only: public ones and [SerializeField] ones, not static, readonly or [NonSerialized].
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var fields = new List<MemberInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized));
                return fields;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        /// <summary>
        /// Newtonsoft also writes types such as Dictionary that Unity's JsonUtility leaves out.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
    }

    public struct LayerMask
    {
        // The project's layer table (Tags and Layers settings).
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Enemies" };
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public enum RuntimePlatform { Android = 11 }
    public enum SystemLanguage { English = 10 }

    public static class Application
    {
        /// <summary>The stand-in plays an Android phone.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Records the URL on UnityHost and logs it instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { UnityHost.OpenedUrl = url; Debug.Log("[Application] OpenURL " + url); }
        /// <summary>
        /// Only sets UnityHost.QuitRequested and logs; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() { UnityHost.QuitRequested = true; Debug.Log("[Application] Quit"); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values on every run; in Unity these come from the device's display.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static float dpi => 440f;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed sizes in megabytes; Unity reports the device's.
        /// </summary>
        public static int systemMemorySize => 3072;
        public static int graphicsMemorySize => 1024;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Logs a line instead of pausing the editor as Unity does.
        /// </summary>
        public static void Break() => Log("[Debug] Break");
        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Unloads nothing and hands back an operation already done, where Unity's completes on a
        /// later frame.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    /// <summary>An HTTP GET. The device has no network unless UNITY_WWW_PROXY names a proxy on this
    /// machine, through which the request then goes.</summary>
    public class WWW : CustomYieldInstruction
    {
        readonly Task<string> request;
        public string error { get; private set; }
        public override bool keepWaiting => !request.IsCompleted;

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("UNITY_WWW_PROXY");
            request = string.IsNullOrEmpty(proxy)
                ? Task.FromException<string>(new HttpRequestException("Cannot resolve destination host"))
                : Get(url, proxy);
            request.ContinueWith(t => { if (t.IsFaulted) error = t.Exception.InnerException.Message; },
                TaskContinuationOptions.ExecuteSynchronously);
        }

        static async Task<string> Get(string url, string proxy)
        {
            using var client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true }) { Timeout = TimeSpan.FromSeconds(5) };
            return await client.GetStringAsync(url);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => UnityHost.SceneCount;
        public static Scene GetActiveScene() => new Scene { buildIndex = UnityHost.ActiveSceneIndex, name = UnityHost.ActiveSceneName };
        /// <summary>Loads at the end of the current frame, as Unity does.</summary>
        public static void LoadScene(int sceneBuildIndex) => UnityHost.RequestLoad(sceneBuildIndex);
    }
}
