using UnityEngine;
using System.Collections;


public class PauseGame : MonoBehaviour 
{
	bool pause;
	public GameObject _nextLevelMenu;
	bool cleaning;
	WaitForEndOfFrame waitForEndOfFrame;


	void OnEnable ()
	{
		EventManager.onPauseGameButton += Pause;
		EventManager.onShowDisableAdsScreen += OnDisableAdsScreen;
	}


	void OnDisable ()
	{
		EventManager.onPauseGameButton -= Pause;
		EventManager.onShowDisableAdsScreen -= OnDisableAdsScreen;
	}


	void Awake ()
	{
		waitForEndOfFrame = new WaitForEndOfFrame ();

		if (_nextLevelMenu.activeSelf)
			_nextLevelMenu.SetActive(false);
	}
	

	void Update () 
	{
		if (!cleaning) 
		{
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				//	dissmiss difficultly menu
				if (ShowHideDifficultyMenu.difficultyMenuOpen)
				{
					EventManager.OnDifficultyMenu (false);

					return;
				}


				//	dissmiss buy menu when it's open
				if (ShowInAppScreen.buyMenuOpen)
				{
					EventManager.OnShopingMenu (false, ShowInAppScreen.Screen.ShopScreen);

					return;
				}


				//	dissmiss next level menu
				if (_nextLevelMenu.activeSelf)
				{
					_nextLevelMenu.SetActive (false);

					return;
				}

				//	handle esc key
				if (!pause)
				{
					Pause ();
				}

				else
				{
					UnPause ();
				}
			}
		}


		// for debug!!
		if (Input.GetKeyDown (KeyCode.H))
		{
			EventManager.OnSetPauseAfterReload();
			EventManager.OnLoadScene();
		}
	}

	void Pause ()
	{
		EventManager.OnPauseGame (true);
		EventManager.OnShowAdMobBanner (true);
		pause = true;
	}


	public void UnPause ()
	{
		StartCoroutine (CleanUpMemory ());
	}
	

	IEnumerator CleanUpMemory ()
	{		
		cleaning = true;
		yield return null;

		// give it some time to do what it's supposed to
		yield return waitForEndOfFrame;
		yield return waitForEndOfFrame;

		// make sure the preceding GC have been done
		System.GC.Collect (100);

		// again, give it some time to do what it's supposed to
		yield return waitForEndOfFrame;
		yield return waitForEndOfFrame;

		// remove them if there are no more references
		yield return Resources.UnloadUnusedAssets ();

		EventManager.OnShowAdMobBanner (false);

		// again, give it some time to do what it's supposed to
		yield return waitForEndOfFrame;
		yield return waitForEndOfFrame;

		EventManager.OnPauseGame (false);
		cleaning = false;
		pause = false;
	}


	void OnDisableAdsScreen ()
	{
		Pause ();
		EventManager.OnShopingMenu (true, ShowInAppScreen.Screen.DisableAds);
	}
}
