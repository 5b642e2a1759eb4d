/*
 * Submits a score of 1 to the master_of_traps leaderboard on every player win, whatever the level,
 * stars or difficulty.
 */
using UnityEngine;

public class LeaderboardsProgress : MonoBehaviour {

	void OnEnable () {
		EventManager.onPlayerWin += OnWin;
	}
	
	void OnDisable () {
		EventManager.onPlayerWin -= OnWin;
	}

	// On Player Win
	void OnWin(OnWin onWin)
	{
		EventManager.OnSubmitScoreLeaderBoard(LeaderboardsList.master_of_traps, 1 );
	}
}
