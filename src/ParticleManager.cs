/*
 * Instantiates the star particle prefab once in Start and, on each onPickUpStar event, moves that
 * single instance to the pickup point and plays it. The instance is destroyed in OnDestroy. Of the
 * prefab fields, only starParticleObject is used here.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
	
	public GameObject landingParticleObject;
	public GameObject jumpParticleObject;
	public GameObject starParticleObject;
	public GameObject bloodParticleObject;
	public GameObject laserParticleObject;
	public GameObject lavaParticleObject;
	public GameObject watherParticleObject;

	private MyParticle starParticle;

	/// <summary>
	/// A struct, so MakeParticle hands back a copy; starParticle must be assigned from its return
	/// value.
	/// </summary>
	struct MyParticle
	{
		public ParticleSystem particleSystem;
		public GameObject myObject;
	}

    void OnEnable()
    {
        EventManager.onPickUpStar += OnPickUpStar;
    }
    void OnDisable()
    {
        EventManager.onPickUpStar -= OnPickUpStar;
    }

    void Start () 
	{
		starParticle = MakeParticle(starParticle, starParticleObject);
		
	}
	void OnPickUpStar(Vector3 pos)
	{
		PlayParticle(starParticle, pos);
	}
	GameObject SetUpParticleOnStart(GameObject particle)
	{
		GameObject particleObject = Instantiate(particle);
		return particleObject;
	}
	MyParticle MakeParticle(MyParticle myParticle, GameObject myGameObject)
	{
		GameObject newGameObject = SetUpParticleOnStart(myGameObject);
		// The incoming myParticle is overwritten and never read.
		myParticle = new MyParticle();
		myParticle.myObject = newGameObject;
		myParticle.particleSystem = newGameObject.GetComponent<ParticleSystem>();
		return myParticle;
		
	}

	/// <summary>
	/// Uses PlayerInfo.position instead of a given point.
	/// </summary>
	void PlayParticle(MyParticle particle)
	{
		
		particle.particleSystem.Play();
		particle.myObject.transform.position = PlayerInfo.position;
	}
	void PlayParticle(MyParticle particle, Vector3 position)
	{
		
		particle.particleSystem.Play();
		// The same instance serves every pickup, so each call moves it to the latest position.
		particle.myObject.transform.position = position;
	}
	void OnDestroy()
	{
		// Skips Destroy when Start never created the instance or it is already gone.
		if(starParticle.myObject != null)
			Destroy(starParticle.myObject);
	}
}
