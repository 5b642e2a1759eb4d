/*
 * Destroys this object when EventManager raises onLoadLevelMenu or onEndMenu, listening only while
 * enabled.
 */
using UnityEngine;

public class DestroyOnNextScene : MonoBehaviour {
	 
    void OnEnable ()
    {
        EventManager.onLoadLevelMenu += Destroy;
        EventManager.onEndMenu += Destroy;
    }

    void OnDisable()
    {
        EventManager.onLoadLevelMenu -= Destroy;
        EventManager.onEndMenu -= Destroy;
    }

    void Destroy ()
    {
        Destroy(gameObject);
    }
}
