/*
 * Turns off vSync on Awake so that Application.targetFrameRate uses the FPS value.
 */
using UnityEngine;


public class TargetFPS : MonoBehaviour
{
	public int FPS;

	void Awake()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = FPS;
	}
}
