/*
 * Same as OptimizeManager, except the prefab is created only when the active scene's build index
 * is 2 or 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class OptimizeManagerMusic : MonoBehaviour 
{
	public Transform prefabObjcet;
	public string tagName;
	public GameObject oldObject ;


	void Awake()
	{
		int buildIndex = SceneManager.GetActiveScene().buildIndex;
		oldObject = GameObject.FindGameObjectWithTag (tagName);

		if (oldObject == null && oldObject != gameObject)
		{
			if (buildIndex == 2 || buildIndex == 3)
			{
				Instantiate (prefabObjcet);
			}
		}
	}
}
