/*
 * Groups the collider, renderers and mover of one hidden enemy. Show makes the collider a trigger,
 * starts the move and reveals the meshes. Hide reverses the collider and meshes but does not move
 * the enemy back.
 */
using UnityEngine;

public class H_Enemy {

    public Collider2D enemyCollider;
    public MeshRenderer[] enemyMeshRenderer;
    public IMoveableEnemy movingEnemy;

    public void Show()
    {
        enemyCollider.isTrigger = true;
        movingEnemy.Move();
        for (int i = 0; i < enemyMeshRenderer.Length; i++)
        {
            enemyMeshRenderer[i].enabled = true;
        }
 
    }

    public void Hide()
    {
        enemyCollider.isTrigger = false;
        for (int i = 0; i < enemyMeshRenderer.Length; i++)
        {
            enemyMeshRenderer[i].enabled = false;
        }
     
    }
}
