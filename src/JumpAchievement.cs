/*
 * Component with empty enable, disable and jump handlers; it subscribes to nothing.
 */
using UnityEngine;

public class JumpAchievement : MonoBehaviour
{
	void OnEnable ()
	{
	}
	
	void OnDisable ()
	{
	}
	
	void OnPlayerJump(bool repeated){
	}
}
