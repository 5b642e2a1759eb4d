/*
 * Debug hooks that fake game events. Win raises a player-win event built from the active scene and
 * the global difficulty, and the Increase methods send achievement increments directly. PrintAch
 * logs the stored level flags for difficulty 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Win_Debug : MonoBehaviour {

	public void Win(int stars){
		// sceneID comes from LevelsList, and AchievementsProgressManager subtracts 7 from it to
		// get the level number.
		EventManager.OnPlayerWin(new OnWin{difficutly =  GlobalPrefs.Instance.GlobalDifficult, sceneBuildIndex = SceneManager.GetActiveScene().buildIndex, stars = stars, sceneID = LevelsList.Instance.GetSceneID(SceneManager.GetActiveScene().buildIndex) });
	}

	public void IncreaseBingo(){

		EventManager.OnIncrementAchievement(AchievementsList.complete_10_sectors_on_hard_mode, 1);
	}

	public void IncreaseMore(){

		EventManager.OnIncrementAchievement(AchievementsList.collect_3_stars_in_7_sectors_on_Hard_mode, 1);
		EventManager.OnIncrementAchievement(AchievementsList.complete_10_sectors_on_hard_mode, 1);
		EventManager.OnIncrementAchievement(AchievementsList.collect_all_stars_in_18_sectors_on_insane_mode, 1);
	}

	public void PrintAch(){
		AchPrefs achPrefs = new AchPrefs(2);

		for (int i = 0; i < achPrefs.allLevels.Length; i++) {
			print(achPrefs.allLevels[i]);
		}
	}
}
