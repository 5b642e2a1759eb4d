/*
 * Each frame, for a non-negative player x, stores in num the distance since the last checkpoint.
 * The checkpoint moves to the current x once the player is 10 units past it. For example, with the
 * checkpoint at 0 and x at 10.5, num is 10.5 and the checkpoint becomes 10.5.
 */
using UnityEngine;

public class TravelAchievement : MonoBehaviour {
	float position;
	float currentPosition;
	float tmpPosition;
	float tmpPositionRest;
	public float num;

	void Update () {
		currentPosition = PlayerInfo.position.x;

		if(currentPosition >= 0){
				
			num = currentPosition - tmpPosition;

			if(tmpPosition + 10f - tmpPositionRest <= currentPosition){
				tmpPosition = currentPosition;
				tmpPositionRest = 0;
			} 
		}
	}
}
