/*
 * Keeps the last win's results and unlock flags in static fields, which other code can read
 * without a reference to this object. Event handlers fill the fields. Start and scene changes
 * reset them. When the level menu loads, the fields are cleared and the object destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class WinManager : MonoBehaviour
{
	/// <summary>
	/// Static fields keep their values after this object is destroyed, until something resets them.
	/// </summary>
	public static int stars;
	public static int difficulty;
	public static int buildIndex;
	public static int sceneID;
	public static bool newLevelUnlocked;
	public static bool hardUnlocked;
	public static bool insaneUnlocked; 
	AttemptCounter attemptCounter;



	void OnEnable ()
	{
		EventManager.onPlayerWin += OnWin;
		EventManager.onLoadLevelMenu += DestroyThisObject;
		EventManager.onNewLevelUnlocked += NewLevelUnlocked;
		EventManager.onPlayerDeath += OnDeath;
		EventManager.onChangeScene += ResetWinManger;
		EventManager.onHardUnlocked += OnHardUnlocked;
		EventManager.onInsaneUnlocked += OnInsaneUnlocked;

	}


	void OnDisable ()
	{
		EventManager.onPlayerWin -= OnWin;
		EventManager.onLoadLevelMenu -= DestroyThisObject;
		EventManager.onNewLevelUnlocked -= NewLevelUnlocked;
		EventManager.onPlayerDeath -= OnDeath;
		EventManager.onChangeScene -= ResetWinManger;
		EventManager.onHardUnlocked -= OnHardUnlocked;
		EventManager.onInsaneUnlocked -= OnInsaneUnlocked;
	}



	void Start ()
	{
		ResetWinManger();
	}


	/// <summary>
	/// The stars count is overwritten by the count in the win event.
	/// </summary>
	void OnWin(OnWin onWin)
	{
		difficulty = onWin.difficutly;
		stars = onWin.stars;
		buildIndex = onWin.sceneBuildIndex;
		sceneID = onWin.sceneID;
	}


	/// <summary>
	/// Clears the same fields as ResetWinManger before destroying the object.
	/// </summary>
	void DestroyThisObject()
	{
		stars = 0;
		difficulty = 0;
		newLevelUnlocked = false;
		buildIndex = 0;
		sceneID = 0;
		hardUnlocked = false;
		insaneUnlocked = false;
		Destroy(gameObject);
	}


	void NewLevelUnlocked()
	{
		newLevelUnlocked = true;
	}


	void OnPickUpStars(Vector3 pos)
	{
		stars++;
	}


	/// <summary>
	/// A death with number 0 keeps the star count, and any other number clears it.
	/// </summary>
	void OnDeath(int number)
	{
		if (number != 0)
			stars = 0;
	}


	void OnHardUnlocked()
	{
		hardUnlocked = true;
	}


	void OnInsaneUnlocked()
	{
		insaneUnlocked = true;
	}

	/// <summary>
	/// Public, and also the handler for onChangeScene.
	/// </summary>
	public void ResetWinManger()
	{
		stars = 0;
		difficulty = 0;
		newLevelUnlocked = false;
		buildIndex = 0;
		sceneID = 0;
		hardUnlocked = false;
		insaneUnlocked = false;
	}
}
