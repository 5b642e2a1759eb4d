/*
 * At start, connects the game service only if the connected-play flag in global prefs is set.
 */
using UnityEngine;
using SA.Common.Pattern;

public class GameServiceManager : MonoBehaviour {
	void Start(){
		if(GlobalPrefs.Instance.ConnectedPlay){
			Singleton<UM_GameServiceManager>.Instance.Connect();
		}
	}
}
