/*
 * On Awake it registers with the VisibleObjectsManager found by tag. When that manager reports it
 * visible, it gives fuelGlow1 a random Y scale from randomRange. When reported invisible, it
 * disables this component.
 */
using UnityEngine;


public class FuelGlowParticle : MonoBehaviour, IVisualizable
{
	public Transform fuelGlow1;
	public RandomFloat randomRange;

	public Vector2 TransformPosition
	{
		get{ return transform.position ;}
	}


	void Awake()
	{
		AddToTheVisibleList();
	}
		

	public void ObjectIsVisible ()
	{		
		fuelGlow1.localScale = new Vector3 (1, randomRange.RandomInRange, 1);
	}


	public void ObjectIsInvisilbe ()
	{
		this.enabled = false;
	}


	public void AddToTheVisibleList()
	{
		// The scene needs an object tagged VisibleManager that carries a VisibleObjectsManager, or
		// the calls below fail.
		GameObject visibleManager = GameObject.FindGameObjectWithTag ("VisibleManager");
		VisibleObjectsManager visibleObjectManager = visibleManager.GetComponent<VisibleObjectsManager> ();
		visibleObjectManager.Add (this);
	}


	[System.Serializable]
	public struct RandomFloat
	{
		public float min;
		public float max;

		public float RandomInRange
		{
			get { return Random.Range (min, max); }
		}
	}
}
