/*
 * Sends score-submission events to Google Play while the game service is connected. Leaderboards
 * are loaded in Awake, and a score is submitted only if its id matches an entry in the loaded
 * list.
 */
using SA.Common.Pattern;
using UnityEngine;

public class LeaderBoardsManager : MonoBehaviour {
	void OnEnable ()
	{
		EventManager.onSubmitScoreLeaderBoard += SubmitLeaderboardScore;
	}
	void OnDisable ()
	{
		EventManager.onSubmitScoreLeaderBoard -= SubmitLeaderboardScore;
	}

	void Awake(){
		Singleton<GooglePlayManager>.Instance.LoadLeaderBoards(); //for score submission
	}

	void SubmitLeaderboardScore(string leaderboardId, int score)
	{
		if(Singleton<UM_GameServiceManager>.Instance.IsConnected){
			foreach(GPLeaderBoard leaderboard in Singleton<GooglePlayManager>.Instance.LeaderBoards){
				// An id with no matching loaded leaderboard is dropped without a log message.
				if(leaderboardId == leaderboard.Id){
					Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardId, score);
					Debug.Log("LeardBoard " + leaderboard.Name + ", score subminted = " + score );
					Debug.Log("Total Score = " + leaderboard.CurrentPlayerScore);
					break;
				}
			}
		}
	}
}
