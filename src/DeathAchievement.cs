/*
 * Component with empty enable, disable and death handlers; it subscribes to nothing.
 */
using UnityEngine;

public class DeathAchievement : MonoBehaviour
{
	void OnEnable ()
	{
	}
	
	void OnDisable ()
	{
	}

	void OnPlayerDeath(int number)
	{
	}
}
