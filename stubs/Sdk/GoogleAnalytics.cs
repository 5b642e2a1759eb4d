// Stand-in for the Stan's Assets Google Analytics client (SA.Analytics.Google.Manager and Client):
// StartTracking switches tracking on, and every event hit sent is kept, in order, in Client.Hits.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Analytics.Google
{
    public static class Manager
    {
        public static Client Client { get; } = new Client();
        public static bool IsTracking { get; private set; }

        public static void StartTracking()
        {
            IsTracking = true;
            Debug.Log("[Analytics] tracking started");
        }
    }

    public class Client
    {
        public sealed record EventHit(string Category, string Action, string Label, int Value, bool InteractionHit);

        readonly List<EventHit> hits = new List<EventHit>();

        public IReadOnlyList<EventHit> Hits => hits;

        public void SendEventHit(string category, string action, string label = null, int value = -1, bool interactionHit = false)
        {
            hits.Add(new EventHit(category, action, label, value, interactionHit));
            Debug.Log("[Analytics] event " + category + " / " + action + " / " + label + " / " + value);
        }
    }
}
