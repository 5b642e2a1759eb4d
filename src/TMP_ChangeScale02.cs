/*
 * Registers with the manager on the object tagged VisibleManager, which then switches this
 * object's scale as the player nears and passes it. Visible objects are stretched to (0.5, 3, 0.5)
 * and invisible ones return to unit scale.
 */
using UnityEngine;

public class TMP_ChangeScale02 : MonoBehaviour, IVisualizable {

    private float leftVisiblePoint;
    private float rightVisiblePoint;

    
    public float LeftVisiblePoint 
    {
        get { return transform.position.x - leftVisiblePoint; } 
    }

    public float RightVisiblePoint 
    {
        get { return transform.position.x - rightVisiblePoint; } 
    }

    public Vector2 TransformPosition 
    {
        get {return transform.position;}
    }
    
    
    private void Awake() 
    {
        // Registering in Awake puts this object in the list before the manager's Start sorts it.
        AddToTheVisibleList();
    }

    
    public void ObjectIsVisible(){
        transform.localScale = new Vector3(.5f,3,.5f);
    }

    public void ObjectIsInvisilbe(){
        transform.localScale = Vector3.one;
    }

    public void AddToTheVisibleList()
    {
        GameObject go = GameObject.FindGameObjectWithTag("VisibleManager");
        VisibleObjectsManager visibleObjectsManager = go.GetComponent<VisibleObjectsManager>();
        visibleObjectsManager.Add(this);
    }
}
