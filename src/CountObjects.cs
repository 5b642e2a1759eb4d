using UnityEngine;

[ExecuteInEditMode]
public class CountObjects : MonoBehaviour {
    public GameObject counter;
    private Collider2D[] coll;


	void OnEnable () {
        coll = counter.GetComponentsInChildren<Collider2D>();
        print(coll.Length);
	}
}
