using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Text))]//Only for Text
public class TMP_ChangeScale : MonoBehaviour, IVisualizable {
    //get, we need public properties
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
        get { return transform.position; }
    }

    float leftVisiblePoint;
    float rightVisiblePoint;

    float time;
    void Awake()
    {
        AddToTheVisibleList();//obejct when will be activate, add it to the List
    }

    public void ObjectIsVisible()
    {
        time += Time.deltaTime;
        if (time < 0.5f)
        {
            transform.localScale = Vector3.one * (2+Time.deltaTime*10);
        }
        else
        {
            transform.localScale = Vector3.one * (2-Time.deltaTime*10);
        }
    }
    public void ObjectIsInvisilbe()
    {
        transform.localScale = Vector3.one;
    }
    public void AddToTheVisibleList()//get reference on object "VisibleManager", which is on scene and add object to the list
    {
        GameObject visibleManager = GameObject.FindGameObjectWithTag("VisibleManager");
        VisibleObjectsManager visibleObjectsManager = visibleManager.GetComponent<VisibleObjectsManager>();
        visibleObjectsManager.Add(this);//This - only for generic type "T"
    }
}
