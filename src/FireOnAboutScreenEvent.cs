/*
 * Raises the about-screen event every time this component is enabled.
 */
using UnityEngine;

public class FireOnAboutScreenEvent : MonoBehaviour
{
	void OnEnable(){
		EventManager.OnAboutScreen();
	}
}
