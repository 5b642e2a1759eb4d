/*
 * Keeps registered objects sorted by x and uses two forward-only cursors to mark the band the
 * player can currently see. Each frame, each cursor advances by at most one object. Every object
 * between the cursors is told it is visible, and an object passed by the left cursor is told it is
 * invisible.
 */
using System.Collections.Generic;
using UnityEngine;

public class VisibleObjectsManager : MonoBehaviour
{
    [SerializeField] public static float visibleValue   =   30;   
    [SerializeField] public static float invisibleValue =   20;
    


 
    List<IVisualizable> iVisualizable = new List<IVisualizable>();
    
    private int firstRightInvisible;
    private int firstLeftInvisible;


    private void Start() {
        // The cursors only move forward, so the list must be in ascending x; sorting here relies
        // on every object having registered in its Awake.
        iVisualizable.Sort((x,y) =>  x.TransformPosition.x.CompareTo(y.TransformPosition.x));
    }

    private void OnDestroy() {

        iVisualizable.Clear();

    }

    /// <summary>
    /// Example: with the player at x = 100 and the default values 30 and 20, the cursors settle on
    /// objects with x from 80 up to below 130.
    /// </summary>
    private void Update() {
        
        if(firstRightInvisible < iVisualizable.Count)
        {
            if(PlayerInfo.position.x + visibleValue > iVisualizable[firstRightInvisible].TransformPosition.x)
            {
                ++firstRightInvisible;
            }
        }

        if(firstLeftInvisible < iVisualizable.Count)
        {
            if(PlayerInfo.position.x - invisibleValue > iVisualizable[firstLeftInvisible].TransformPosition.x)
            {
                iVisualizable[firstLeftInvisible].ObjectIsInvisilbe();
                ++firstLeftInvisible;
            }
        }
        
        for(int i = firstLeftInvisible; i < firstRightInvisible;++i)
        {
            iVisualizable[i].ObjectIsVisible();
        }
    }


     public void Add(IVisualizable visualizable)
     {
         iVisualizable.Add(visualizable);
     }
}
