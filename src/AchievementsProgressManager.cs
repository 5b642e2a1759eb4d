/*
 * Turns player wins, deaths and the about-screen event into achievement unlock and increment
 * events. Per-level star and completion flags for the three difficulties are held in three
 * AchPrefs objects, which are created in Awake and saved on each scene load and on destroy. OnWin
 * reads and sets these flags so that the counting achievements advance only once per level. It
 * first picks sector-specific achievements with a switch on the level number, then updates the
 * counters for the win's difficulty. Every achievement is raised as an EventManager event, not
 * sent straight to the game service.
 */
using UnityEngine;
using SA.Common.Pattern;

public class AchievementsProgressManager : MonoBehaviour
{
	/// <summary>
	/// There is one AchPrefs per difficulty, built with 1, 2 and 3 to match the difficulty values
	/// used in OnWin. Each exposes allStars and allLevels arrays, which OnWin indexes with the
	/// level number minus one.
	/// </summary>
	AchPrefs achprefsNormal;
	AchPrefs achprefsHard;
	AchPrefs achprefsInsane;

	void OnEnable ()
	{
		EventManager.onAboutScreen += Check_About_screen;
		EventManager.onPlayerDeath += OnDeath;
		EventManager.onPlayerWin += OnWin;
	}
	
	void OnDisable ()
	{
		EventManager.onAboutScreen -= Check_About_screen;
		EventManager.onPlayerDeath -= OnDeath;
		EventManager.onPlayerWin -= OnWin;
	}

	void Awake ()
	{
		achprefsNormal = new AchPrefs(1);
		achprefsHard = new AchPrefs(2);
		achprefsInsane = new AchPrefs(3);
	}

	/// <summary>
	/// Save is called on all three both here and on every scene load, so flags set during a level
	/// go through Save before a scene change or teardown.
	/// </summary>
	void OnDestroy(){
		achprefsNormal.Save();
		achprefsHard.Save();
		achprefsInsane.Save();
	}


	void OnLevelWasLoaded(){
		achprefsNormal.Save();
		achprefsHard.Save();
		achprefsInsane.Save();
	}

	void OnWin(OnWin onWin)
	{
		// Wins while the game service is disconnected are ignored entirely, so they set no flags
		// and add nothing to any counter.
		if(Singleton<UM_GameServiceManager>.Instance.IsConnected){
			// sceneID is offset by 7 to get the level number. For example, sceneID 11 gives
			// currentLevel 4, which hits case 4 and gives levelIndex 3.
			int currentLevel = onWin.sceneID-7;
			int stars 		= onWin.stars;
			int difficulty 	= onWin.difficutly;

			// Per-sector achievements depend only on the star count, on any difficulty. The
			// exceptions are the sector 10, 12 and 14 ones, which also need difficulty 1, 2 and 3
			// respectively. Levels with no case go straight to the counters below.
			switch (currentLevel)
			{
			case 4: if(stars==1){Complete_sector_04_with_only_one_star();} break;
			case 5: if(stars==0){Complete_sector_05_without_stars();} break;
			case 6: if(stars==2){Complete_sector_06_with_two_stars();} break;
			case 7: if(stars==3){Collect_all_stars_in_sector_07();} break;
			case 8: if(stars==1){Complete_sector_08_with_only_one_star();} break;
			case 9: if(stars==0){Complete_sector_09_without_stars();} break;
			case 10: if(difficulty==1){Complete_sector_10_on_Normal_mode();}if(stars==2){Complete_sector_10_with_two_stars();} break;
			case 11: if(stars==3){Collect_all_stars_in_sector_11();} break;
			case 12: if(difficulty==2){Complete_sector_12_on_Hard_mode();}if(stars==1){Complete_sector_12_with_only_one_star();} break;
			case 13: if(stars==0){Complete_sector_13_without_stars();} break;
			case 14: if(stars==3){Collect_all_stars_in_sector_14();} if(difficulty ==3){Complete_sector_14_on_Insane_mode();} break;
			case 15: if(stars==2){Complete_sector_15_with_two_stars();} break;
			case 16: if(stars==0){Complete_sector_16_without_stars();} break;
			case 17: if(stars==1){Complete_sector_17_with_only_one_star();} break;
			case 18: if(stars==3){Collect_all_stars_in_sector_18();} break;
			default: break;
			}
			
			// Each difficulty block counts a 3-star win once per level, then counts a first
			// completion once per level. The flags act as guards, so replaying a level adds
			// nothing.
			int levelIndex = currentLevel-1;
			if(difficulty == 1){
				if(stars==3 && !achprefsNormal.allStars[levelIndex]){
					Collect_3_stars_in_5_sectors_on_Normal_mode();
					achprefsNormal.allStars[levelIndex] = true;
				}
				
				// A first completion of any level adds to the 10-sector counter; if the level is
				// one of the first three, it also adds to the first-3 counter.
				if(!achprefsNormal.allLevels[levelIndex]){
					if(currentLevel <= 3){
						Complete_first_3_sectors_on_Normal_mode();
					}
					Complete_10_sectors_on_Normal_mode();
					achprefsNormal.allLevels[levelIndex] = true;
				}

				// Once levels 1 to 3 are all flagged, each later Normal win sends one more first-3
				// increment.
				if(CheckIfAllUnlocked(3,achprefsNormal.allLevels)){
					Complete_first_3_sectors_on_Normal_mode();
				}
			}
			if(difficulty == 2){
				if(stars==3 && !achprefsHard.allStars[levelIndex]){
					Collect_3_stars_in_7_sectors_on_Hard_mode();
					achprefsHard.allStars[levelIndex] = true;
				}

				if(!achprefsHard.allLevels[levelIndex]){
					if(currentLevel <= 5){
						Complete_first_5_sectors_on_Hard_mode();
					}
					Complete_10_sectors_on_Hard_mode();
					achprefsHard.allLevels[levelIndex] = true;
				}

				if(CheckIfAllUnlocked(5,achprefsHard.allLevels)){
					Complete_first_5_sectors_on_Hard_mode();
				}
			}
			if(difficulty == 3){
				// A first 3-star Insane win advances both the 10-sector and the 18-sector star
				// counters.
				if(stars==3 && !achprefsInsane.allStars[levelIndex]){
					Collect_3_stars_in_10_sectors_on_Insane_mode();
					Collect_all_stars_in_18_sectors_on_Insane_mode();
					achprefsInsane.allStars[levelIndex] = true;
				}

				if(!achprefsInsane.allLevels[levelIndex]){
					if(currentLevel <= 7){
						Complete_first_7_sectors_on_Insane_mode();
					}
					Complete_10_sectors_on_Insane_mode();
					achprefsInsane.allLevels[levelIndex] = true;
				}

				if(CheckIfAllUnlocked(7,achprefsInsane.allLevels)){
					Complete_first_7_sectors_on_Insane_mode();
				}
			}
		}
		
	}

	/// <summary>
	/// Returns true when the first length entries are all true, stopping at the first false. For
	/// example, length 3 with {true, false, true} returns false, and length 0 returns true.
	/// </summary>
	bool CheckIfAllUnlocked(int length, bool[] levels){
		bool isUnlocked = true;
		for (int i = 0; i < length; i++) {
			if(levels[i]==false){
				isUnlocked = false;
				break;
			}
		}
		return isUnlocked;
	}

	/// <summary>
	/// Maps the death number to a kill counter: 12 adds one to the spike-trap achievement and 4
	/// adds one to the lava one. Other values do nothing.
	/// </summary>
	void OnDeath(int number){
		if(number == 12){
			Get_killed_50x_by_spike_trap ();
		}

		if(number == 4){
			Get_killed_50x_by_jumping_to_lava();
		}
	}

	//Achivements Methods;
	void Check_About_screen ()
	{
		// Like every method below, this raises one EventManager event with an AchievementsList id.
		// Unlock methods are used for one-time achievements; increment methods add 1 to stepped
		// ones. AchievementsManager subscribes to both events.
		EventManager.OnUnlockAchievement(AchievementsList.check_About_screen);
	}

	void Complete_first_3_sectors_on_Normal_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.complete_first_3_sectors_on_Normal_mode, 1);
	}

	void Complete_first_5_sectors_on_Hard_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.complete_first_5_sectors_on_Hard_mode, 1);
	}

	void Complete_first_7_sectors_on_Insane_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.complete_first_7_sectors_on_Insane_mode, 1);
	}

	void Collect_3_stars_in_5_sectors_on_Normal_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.collect_3_stars_in_5_sectors_on_Normal_mode, 1);
	}

	void Collect_3_stars_in_7_sectors_on_Hard_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.collect_3_stars_in_7_sectors_on_Hard_mode, 1);
	}

	void Collect_3_stars_in_10_sectors_on_Insane_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.collect_3_stars_in_10_sectors_on_Insane_mode, 1);
	}

	void Get_killed_50x_by_spike_trap ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.get_killed_50x_by_spike_trap, 1);
	}

	void Get_killed_50x_by_jumping_to_lava ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.get_killed_50x_by_jumping_to_lava, 1);
	}

	void Complete_sector_10_on_Normal_mode ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_10_on_Normal_mode);
	}

	void Complete_sector_12_on_Hard_mode ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_12_on_Hard_mode);
	}

	void Complete_sector_14_on_Insane_mode ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_14_on_Insane_mode);
	}

	void Complete_sector_04_with_only_one_star ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_04_with_only_one_star);
	}

	void Complete_sector_08_with_only_one_star ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_08_with_only_one_star);
	}

	void Complete_sector_12_with_only_one_star ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_12_with_only_one_star);
	}

	void Complete_sector_17_with_only_one_star ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_17_with_only_one_star);
	}

	void Complete_sector_05_without_stars ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_05_without_stars);
	}

	void Complete_sector_09_without_stars ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_09_without_stars);
	}

	void Complete_sector_13_without_stars ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_13_without_stars);
	}

	void Complete_sector_16_without_stars ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_16_without_stars);
	}

	void Complete_sector_06_with_two_stars ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_06_with_two_stars);
	}

	void Complete_sector_10_with_two_stars ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_10_with_two_stars);
	}

	void Complete_sector_15_with_two_stars ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.complete_sector_15_with_two_stars);
	}

	void Collect_all_stars_in_sector_07 ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.collect_all_stars_in_sector_07);
	}

	void Collect_all_stars_in_sector_11 ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.collect_all_stars_in_sector_11);
	}

	void Collect_all_stars_in_sector_14 ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.collect_all_stars_in_sector_14);
	}

	void Collect_all_stars_in_sector_18 ()
	{
		EventManager.OnUnlockAchievement(AchievementsList.collect_all_stars_in_sector_18);
	}

	void Complete_10_sectors_on_Normal_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.complete_10_sectors_on_Normal_mode, 1);
	}

	void Complete_10_sectors_on_Hard_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.complete_10_sectors_on_hard_mode, 1);
	}

	void Complete_10_sectors_on_Insane_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.complete_10_sectors_on_insane_mode, 1);
	}

	void Collect_all_stars_in_18_sectors_on_Insane_mode ()
	{
		EventManager.OnIncrementAchievement(AchievementsList.collect_all_stars_in_18_sectors_on_insane_mode, 1);
	}
}
