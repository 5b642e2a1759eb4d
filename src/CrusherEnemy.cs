/*
 * An enemy with two tubes that spin in opposite directions while ObjectIsVisible is called. Awake
 * records the parent's position, collects every BrokenEnemies on this object and registers itself
 * with the VisibleObjectsManager found by tag. On death it raises onTopRotator with the top tube
 * and swaps each broken mesh.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BrokenEnemies))]
public class CrusherEnemy : MonoBehaviour, IEnemy, IVisualizable {

    public int deathNumber = 14;

    public float rotationSpeed = 100f; //rotation speed of the crusher

    public Transform topTube; //top pipe
    public Transform bottomTube; //bottom pipe

    BrokenEnemies[] brokenEnemies;

    public Vector3 Position
    {
        get;
        set;
    }

    public Vector2 TransformPosition
    {
        get { return transform.position; }
    }

    public static event Action<Transform> onTopRotator;
    
    void Awake ()
    {
        // The position recorded is the parent's, not this object's.
        Position = transform.parent.position;
        brokenEnemies = GetComponents<BrokenEnemies>();
        AddToTheVisibleList();

    }

    public void AddToTheVisibleList()
    {
        GameObject visibleManager = GameObject.FindGameObjectWithTag("VisibleManager");
        VisibleObjectsManager visible = visibleManager.GetComponent<VisibleObjectsManager>();
        visible.Add(this);
    }

    public void StartDeathAction ()
    {
        // Broken meshes are shown only when onTopRotator has a subscriber; with none, death
        // changes nothing here.
        if (onTopRotator != null) //rotate and change the side
        {
            onTopRotator(topTube);

            foreach (var item in brokenEnemies)
            {
                item.ShowRandom();
            }
        }
	}

	public int DeathNumber ()
	{
        return deathNumber;
	}

    public void ObjectIsVisible()
    {
        //rotate the tubes
        topTube.Rotate(new Vector3(0f, 0f, rotationSpeed * Time.deltaTime), Space.Self);
        // The opposite signs turn the tubes against each other, and deltaTime makes rotationSpeed
        // a rate in degrees per second.
        bottomTube.Rotate(new Vector3(0f, 0f, -rotationSpeed * Time.deltaTime), Space.Self);
    }

    public void ObjectIsInvisilbe()
    {
        enabled = false;
    }
}
