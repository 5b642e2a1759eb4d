using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
}
