/*
 * Spins a transform around one local axis at a speed picked at random in Start. In Awake it
 * registers itself with the VisibleObjectsManager on the object tagged VisibleManager. Rotation
 * happens only when ObjectIsVisible is called, and ObjectIsInvisilbe disables the component.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour, IVisualizable {
	public Transform objectToRotate;
	public Axis axis;
	/// <summary>
	/// x and y are the lower and upper bounds of the random speed in degrees per second; the z of
	/// the Vector3 literal is dropped.
	/// </summary>
	public Vector2 speed = new Vector3(1, 300);
	private float random;
	public bool rotateLeft;
	private Vector3 rotator;
	
	public Vector2 TransformPosition { get { return transform.position; } }

	public void ObjectIsVisible()
	{
		objectToRotate.Rotate(new Vector3(rotator.x * Time.deltaTime, rotator.y* Time.deltaTime, rotator.z* Time.deltaTime),Space.Self);
	}

	public void ObjectIsInvisilbe(){
		enabled = false;
	}

	void Awake () {
		if(objectToRotate == null){
			objectToRotate = transform;
		}
		AddToTheVisibleList();
	}

	void Start () {
		// For example, speed (1, 300) with zAxis gives rotator (0, 0, r) with r between 1 and 300,
		// and the whole vector is negated when rotateLeft is set.
		random = Random.Range(speed.x, speed.y);
		float x = 0f;
		float y = 0f;
		float z = 0f;
		switch (axis){
			case Axis.xAxis: x = random; break;
			case Axis.yAxis: y = random; break;
			case Axis.zAxis: z = random; break;
		}
		 
		rotator = new Vector3(x, y, z);
		if(rotateLeft){
			rotator *= -1f;
		}
	}

	public void AddToTheVisibleList(){
		// An object with this tag, carrying a VisibleObjectsManager, must exist when Awake runs.
		GameObject go = GameObject.FindGameObjectWithTag("VisibleManager");
		VisibleObjectsManager myManager = go.GetComponent<VisibleObjectsManager>();
		myManager.Add(this);
	}

	public enum Axis { xAxis, yAxis, zAxis }
}
