/*
 * Passes achievement unlock and increment requests from EventManager on to Google Play. It
 * subscribes while enabled and loads the achievement list in Start, because each handler looks the
 * id up in that list. A request is sent only when the game service is connected and the matching
 * achievement is in the revealed state.
 */
using UnityEngine;
using SA.Common.Pattern;

public class AchievementsManager : MonoBehaviour
{
	void OnEnable ()
	{
		EventManager.onUnlockAchievement += OnUlockAchievement;
		EventManager.onIncrementAchievement += OnIncrementAchievement;
	}
	
	void OnDisable ()
	{
		EventManager.onUnlockAchievement -= OnUlockAchievement;
		EventManager.onIncrementAchievement -= OnIncrementAchievement;
	}

	void Start(){
		Singleton<GooglePlayManager>.Instance.LoadAchievements();
	}

	public void OnUlockAchievement(string id)
	{
		if(Singleton<UM_GameServiceManager>.Instance.IsConnected){
			foreach(GPAchievement a in Singleton<GooglePlayManager>.Instance.Achievements){
				// Ids not in the loaded list, or whose achievement is in any other state, are
				// dropped without a message.
				if(id == a.Id && a.State == GPAchievementState.STATE_REVEALED){
					Singleton<GooglePlayManager>.Instance.UnlockAchievementById(id);
					break;
				}
			}
		}
	}
	
	public void OnIncrementAchievement(string id, int number)
	{
		if(Singleton<UM_GameServiceManager>.Instance.IsConnected){
			foreach(GPAchievement a in Singleton<GooglePlayManager>.Instance.Achievements){
				if(id == a.Id && a.State == GPAchievementState.STATE_REVEALED){
					Singleton<GooglePlayManager>.Instance.IncrementAchievementById(id,number);
					break;
				}
			}
		}
	}
}
