// Stand-in for the Everyplay gameplay recording and sharing SDK (Everyplay). Recording is a state:
// started, paused, resumed and stopped, with each stopped recording counted and its metadata kept.
// The SDK tells it is ready through ReadyForRecording: an Everyplay component placed in the scene
// raises it from Start, and a host may raise it itself with SetReadyForRecording.
using System.Collections.Generic;
using UnityEngine;

public class Everyplay : MonoBehaviour
{
    public delegate void ReadyForRecordingDelegate(bool enabled);

    public static event ReadyForRecordingDelegate ReadyForRecording;

    static bool recording, paused;
    static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();

    public static int RecordingsMade { get; private set; }
    public static int SharingModalsShown { get; private set; }
    public static IReadOnlyDictionary<string, object> Metadata => metadata;

    void Start() => SetReadyForRecording(true);

    public static void SetReadyForRecording(bool enabled)
    {
        Debug.Log("[Everyplay] ready for recording: " + enabled);
        ReadyForRecording?.Invoke(enabled);
    }

    /// <summary>Whether the device can record; a host may play one that cannot.</summary>
    public static bool Supported { get; set; } = true;

    public static bool IsSupported() => Supported;

    /// <summary>A paused recording still counts as recording.</summary>
    public static bool IsRecording() => recording;

    public static bool IsPaused() => paused;

    public static void StartRecording()
    {
        recording = true;
        paused = false;
        metadata.Clear();
        Debug.Log("[Everyplay] recording started");
    }

    public static void StopRecording()
    {
        if (!recording) return;
        recording = paused = false;
        RecordingsMade++;
        Debug.Log("[Everyplay] recording stopped");
    }

    public static void PauseRecording()
    {
        if (!recording) return;
        paused = true;
        Debug.Log("[Everyplay] recording paused");
    }

    public static void ResumeRecording()
    {
        if (!paused) return;
        paused = false;
        Debug.Log("[Everyplay] recording resumed");
    }

    public static void SetMetadata(string key, object val)
    {
        metadata[key] = val;
        Debug.Log("[Everyplay] metadata " + key + " = " + val);
    }

    public static void ShowSharingModal()
    {
        SharingModalsShown++;
        Debug.Log("[Everyplay] sharing modal shown");
    }
}
