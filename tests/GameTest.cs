using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a first launch on a new device: an empty engine, no saved data,
/// and the game's and the SDKs' static state as it was when the process started.</summary>
public abstract class GameTest
{
    static List<(FieldInfo field, object value)> initial;

    // The tests' saves go to a fresh folder of their own, never to one that a setting names.
    static GameTest() => Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_DIR",
        System.IO.Path.Combine(System.IO.Path.GetTempPath(), "playerprefs-tests-" + Guid.NewGuid().ToString("N")));

    protected GameTest()
    {
        UnityHost.Reset(); // the last test's world goes first: its scripts save as they are destroyed
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        UM_InAppPurchaseManager.Purchased.Clear();
        Relaunch();
    }

    /// <summary>Quits and launches the app again on the same device: what was saved stays.</summary>
    protected static void Relaunch()
    {
        UnityHost.Reset();
        initial ??= StaticFields().Select(f => (f, f.GetValue(null))).ToList();
        foreach (var (field, value) in initial) field.SetValue(null, value);
    }

    static IEnumerable<FieldInfo> StaticFields()
    {
        bool Engine(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && t.Namespace != "UnityEngine.Advertisements";
        return new[] { typeof(EventManager).Assembly, typeof(UnityHost).Assembly }
            .SelectMany(a => a.GetTypes())
            .Where(t => !t.ContainsGenericParameters && !Engine(t))
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsInitOnly && !f.IsLiteral);
    }

    /// <summary>Registers the code that fills build <paramref name="index"/> and loads it now.</summary>
    protected static void StartScene(int index, Action build)
    {
        UnityHost.SceneCount = ExampleGame.SceneCount;
        UnityHost.AddScene(index, "Scene " + index, build);
        UnityHost.Start(index);
    }

    /// <summary>Fails the test when a script threw during the frames it ran.</summary>
    protected static void NoScriptErrors() => Assert.Empty(UnityHost.Errors.Select(e => e.ToString()));

    /// <summary>A new object, under <paramref name="parent"/> (an object or a component's) when one is given.</summary>
    public static GameObject Child(string name, UnityEngine.Object parent = null)
    {
        var go = new GameObject(name);
        Transform p = parent is GameObject g ? g.transform : (parent as Component)?.transform;
        if (p != null) go.transform.SetParent(p, false);
        return go;
    }

    public static T Make<T>(string name = null, UnityEngine.Object parent = null) where T : Component =>
        Child(name ?? typeof(T).Name, parent).AddComponent<T>();

    /// <summary>A new object placed at <paramref name="x"/>, <paramref name="y"/> in the world.</summary>
    public static GameObject At(string name, float x, float y = 0, UnityEngine.Object parent = null)
    {
        GameObject go = Child(name, parent);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    /// <summary>Holds <paramref name="key"/> down for a frame and lets it go the next.</summary>
    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        UnityHost.Step();
        Input.SetKey(key, false);
        UnityHost.Step();
    }

    /// <summary>The shop screens asked for from now on.</summary>
    protected static List<ShowInAppScreen.Screen> ShopScreens()
    {
        var shop = new List<ShowInAppScreen.Screen>();
        EventManager.onShopingMenu += (open, screen) => shop.Add(screen);
        return shop;
    }

    /// <summary>Steps the example sector, holding the tap over the saw (x 20) and the gap (x 50).</summary>
    protected static bool PlayExampleSector(Func<bool> until, bool jump = true, float max = 20) => UnityHost.RunUntil(() =>
    {
        float x = PlayerInfo.position.x;
        Input.SetMouseButton(0, jump && (x >= 19.5f && x < 20.3f || x >= 50f && x < 50.8f));
        return until();
    }, max);

    /// <summary>The internet, for WWW and WebRequest: a proxy on this machine that answers every request
    /// with <see cref="Reply"/> and counts them, or, when it is not answering, a port that takes requests
    /// and never answers.</summary>
    protected sealed class LoopbackProxy : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly IWebProxy saved = WebRequest.DefaultWebProxy;
        public volatile string Reply = Page("200 OK", "ok");
        public int Requests;
        public string FirstRequest;

        public LoopbackProxy(bool answering = true)
        {
            listener.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            Environment.SetEnvironmentVariable("UNITY_WWW_PROXY", address);
            WebRequest.DefaultWebProxy = new WebProxy(address);
            if (answering) Task.Run(Serve);
        }

        public static string Page(string status, string body) =>
            $"HTTP/1.1 {status}\r\nContent-Type: text/html\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n{body}";

        void Serve()
        {
            try
            {
                while (true)
                {
                    using TcpClient client = listener.AcceptTcpClient();
                    using NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string line = reader.ReadLine();
                    FirstRequest ??= line;
                    while (!string.IsNullOrEmpty(line)) line = reader.ReadLine();
                    byte[] bytes = Encoding.ASCII.GetBytes(Reply);
                    Interlocked.Increment(ref Requests);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception) { } // stopped
        }

        /// <summary>Steps frames until <paramref name="done"/> holds, giving the requests real time.</summary>
        public static bool RunUntil(Func<bool> done) =>
            SpinWait.SpinUntil(() => { UnityHost.Step(); Thread.Sleep(1); return done(); }, 10000);

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("UNITY_WWW_PROXY", null);
            WebRequest.DefaultWebProxy = saved;
            listener.Stop();
        }
    }
}
