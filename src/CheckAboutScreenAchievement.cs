/*
 * Subscribes an empty handler to the about-screen event while enabled, and removes it when
 * disabled.
 */
using UnityEngine;
using SA.Common.Pattern;

public class CheckAboutScreenAchievement : MonoBehaviour
{
	void OnEnable ()
	{
		EventManager.onAboutScreen += OnAboutScreen;
	}
	
	void OnDisable ()
	{
		EventManager.onAboutScreen -= OnAboutScreen;
	}
	
	void OnAboutScreen()
	{

	}
}
