// Stand-in for the Stan's Assets Ultimate Mobile game services manager (UM_GameServiceManager,
// UM_ConnectionState). Connect and Disconnect change the state at once and raise
// OnConnectionStateChnaged; the Show...UI calls open their screen only while connected, and each
// opened screen is kept in OpenedUIs ("achievements", "leaderboards", "leaderboard:<id>").
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_GameServiceManager : Singleton<UM_GameServiceManager>
{
    public static event Action<UM_ConnectionState> OnConnectionStateChnaged;

    readonly List<string> openedUIs = new List<string>();

    public UM_ConnectionState ConnectionSate { get; private set; } = UM_ConnectionState.DISCONNECTED;
    public bool IsConnected => ConnectionSate == UM_ConnectionState.CONNECTED;
    public IReadOnlyList<string> OpenedUIs => openedUIs;

    public void Connect() => SetState(UM_ConnectionState.CONNECTED);

    public void Disconnect() => SetState(UM_ConnectionState.DISCONNECTED);

    void SetState(UM_ConnectionState state)
    {
        if (ConnectionSate == state) return;
        ConnectionSate = state;
        Debug.Log("[GameServices] " + state);
        OnConnectionStateChnaged?.Invoke(state);
    }

    public void ShowAchievementsUI() => Open("achievements");

    public void ShowLeaderBoardsUI() => Open("leaderboards");

    public void ShowLeaderBoardUI(string leaderboardId) => Open("leaderboard:" + leaderboardId);

    void Open(string screen)
    {
        if (!IsConnected)
        {
            Debug.Log("[GameServices] not connected, " + screen + " not opened");
            return;
        }
        openedUIs.Add(screen);
        Debug.Log("[GameServices] opened " + screen);
    }
}
