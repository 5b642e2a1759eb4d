/*
 * Reads the stored record for the active scene and the current difficulty. It places recordObject
 * at the record's x position. OnNewRecord is raised once the player passes 10 units beyond that
 * position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class NewRecordDistance : MonoBehaviour
{
	public Transform recordObject;

	float recordPosition;
	int recordDistance;
	Transform recordInstance ;

	void Awake()
	{
		int buildIndex = SceneManager.GetActiveScene().buildIndex;
		GlobalPrefs global = GlobalPrefs.Instance;
		LevelPrefs levelPrefs = new LevelPrefs (buildIndex, global.GlobalDifficult);
		recordDistance = levelPrefs.RecordDistance;
		recordPosition = levelPrefs.RecordPosition;

		// The marker and the watch run only for a record distance below 100 and a position past
		// 20.
		if (recordDistance < 100 && recordPosition > 20) 
		{
			recordInstance = Instantiate (recordObject, new Vector3 (recordPosition, 0, 1), Quaternion.identity);
			StartCoroutine (Record_Coroutine ());
		}
	}


	IEnumerator Record_Coroutine()
	{
		yield return null;

		if (recordPosition > 10 && recordDistance < 100)
		{
			while (PlayerInfo.position.x < recordPosition + 10)
				yield return null;

			EventManager.OnNewRecord();
		}
	}


	/// <summary>
	/// The marker is created without a parent, so it is destroyed here explicitly along with this
	/// object.
	/// </summary>
	void OnDestroy()
	{
		if (recordInstance != null)
			Destroy (recordInstance.gameObject);
	}
}
