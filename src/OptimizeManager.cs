/*
 * On Awake, instantiates prefabObjcet only when no GameObject carries the tag tagName.
 */
using UnityEngine;


public class OptimizeManager : MonoBehaviour 
{
	public Transform prefabObjcet;
	public string tagName;
	public GameObject oldObject ;


	void Awake()
	{
		oldObject = GameObject.FindGameObjectWithTag (tagName);

		if (oldObject == null && oldObject != gameObject)
		{
			Instantiate (prefabObjcet);
		}
	}
}
