// Stand-in for the Stan's Assets Android Native Google Play services API (GooglePlayManager,
// GPAchievement, GPAchievementState, GPLeaderBoard, GPScore, AndroidGoogleAnalytics).
// The game's achievements and leaderboards live on the service, as in the Play Console: a host or a
// test declares them with DefineAchievement(id) (revealed) and DefineLeaderBoard(id, name). The game's
// ids are not known here, and the game passes an id on only once it is in Achievements or LeaderBoards,
// so no id can become known by being touched. LoadAchievements / LoadLeaderBoards fill the lists from
// what is defined. The service side (unlocks, steps, best scores) lasts for the whole process, like a
// player's account across restarts of the app.
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public enum GPAchievementState { STATE_UNLOCKED, STATE_REVEALED }

public class GPAchievement
{
    public string Id { get; internal set; }
    public GPAchievementState State { get; internal set; }
    public int CurrentSteps { get; internal set; }
}

public class GPScore
{
    public long LongScore { get; internal set; }
    public override string ToString() => LongScore.ToString();
}

public class GPLeaderBoard
{
    public string Id { get; internal set; }
    public string Name { get; internal set; }
    public GPScore CurrentPlayerScore { get; } = new GPScore();
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    static readonly Dictionary<string, GPAchievement> definedAchievements = new Dictionary<string, GPAchievement>();
    static readonly Dictionary<string, GPLeaderBoard> definedLeaderBoards = new Dictionary<string, GPLeaderBoard>();

    public List<GPAchievement> Achievements { get; } = new List<GPAchievement>();
    public List<GPLeaderBoard> LeaderBoards { get; } = new List<GPLeaderBoard>();

    /// <summary>Declares (or declares anew) a revealed achievement with no steps on the service.</summary>
    public static void DefineAchievement(string id)
    {
        definedAchievements[id] = new GPAchievement { Id = id, State = GPAchievementState.STATE_REVEALED };
    }

    /// <summary>Declares (or declares anew) a leaderboard with no score on the service.</summary>
    public static void DefineLeaderBoard(string id, string name)
    {
        definedLeaderBoards[id] = new GPLeaderBoard { Id = id, Name = name };
    }

    public void LoadAchievements()
    {
        Achievements.Clear();
        Achievements.AddRange(definedAchievements.Values);
        Debug.Log("[GooglePlay] loaded " + Achievements.Count + " achievements");
    }

    public void LoadLeaderBoards()
    {
        LeaderBoards.Clear();
        LeaderBoards.AddRange(definedLeaderBoards.Values);
        Debug.Log("[GooglePlay] loaded " + LeaderBoards.Count + " leaderboards");
    }

    public void UnlockAchievementById(string achievementId)
    {
        if (!definedAchievements.TryGetValue(achievementId, out GPAchievement a)) return;
        a.State = GPAchievementState.STATE_UNLOCKED;
        Debug.Log("[GooglePlay] achievement " + achievementId + " unlocked");
    }

    public void IncrementAchievementById(string achievementId, int numsteps)
    {
        if (!definedAchievements.TryGetValue(achievementId, out GPAchievement a)) return;
        a.CurrentSteps += numsteps;
        Debug.Log("[GooglePlay] achievement " + achievementId + " at " + a.CurrentSteps + " steps");
    }

    /// <summary>The leaderboard keeps the player's best score.</summary>
    public void SubmitScoreById(string leaderboardId, long score)
    {
        if (!definedLeaderBoards.TryGetValue(leaderboardId, out GPLeaderBoard board)) return;
        if (score > board.CurrentPlayerScore.LongScore) board.CurrentPlayerScore.LongScore = score;
        Debug.Log("[GooglePlay] score " + score + " submitted to " + leaderboardId + ", best " + board.CurrentPlayerScore);
    }
}

public class AndroidGoogleAnalytics : Singleton<AndroidGoogleAnalytics>
{
    public bool IsTracking { get; private set; }

    public void StartTracking()
    {
        IsTracking = true;
        Debug.Log("[AndroidAnalytics] tracking started");
    }
}
