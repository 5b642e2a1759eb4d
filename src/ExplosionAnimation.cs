/*
 * A death effect that bursts the mesh pieces under the object tagged CharExplosion outward from
 * middlePoint, spinning them while the listed materials fade out. Start finds and hides those
 * pieces. Either PlayAnimation overload moves that shared explosion object, shows the pieces and
 * runs Explosion_Coroutine, which restores full alpha and hides them at the end. The parameterless
 * overload uses the player's position and does nothing while playLater is set, leaving the
 * overload with explicit position, rotation and centre to callers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionAnimation : MonoBehaviour, IDeath {

    public Transform middlePoint;
    public bool reverseRotation;

    public Vector2 speedFromTo = new Vector2(50f, 10f);
    public float gravity = 5;

    public float time = 1;

    [Header("Make this materials invisible")]
    public Material[] materials;

    public Vector2 randomSpeedFromTo = new Vector2(0.8f, 0);
    public float rotationSpeed = 20;

    public bool specialEffect = true;

    [Header("Only Debug")]
    public bool debugSpeed = false;


    Transform[] particles;
    MeshRenderer[] particleRenderers;

    public bool playLater;

    /// <summary>
    /// This is found by tag in Start, so neither PlayAnimation overload may run before Start has.
    /// </summary>
    GameObject explosiveManager;

    void OnDisable()
    {
        // If the coroutine is stopped here, the alpha reset and hiding at the end of
        // Explosion_Coroutine do not run.
        StopAllCoroutines();
    }

    public void PlayAnimation ()
    {
        if (!playLater)
        {
            explosiveManager.transform.position = PlayerInfo.position;
            transform.position = PlayerInfo.position;

            foreach (var item in particleRenderers)
            {
                item.enabled = true;
            }

            StartCoroutine(Explosion_Coroutine(time));
        } 
	}

    public void PlayAnimation(Vector3 position, Quaternion rotation, Vector3 middlePointPos)
    {
        explosiveManager.transform.position = position;
        explosiveManager.transform.rotation = rotation;

        transform.position = position;
        transform.rotation = rotation;

        middlePoint.position = middlePointPos;

        foreach (var item in particleRenderers)
        {
            item.enabled = true;
        }

        StartCoroutine(Explosion_Coroutine(time));

    }

    void Start()
    {
        explosiveManager = GameObject.FindGameObjectWithTag("CharExplosion");

        particleRenderers = explosiveManager.GetComponentsInChildren<MeshRenderer>();

        particles = new Transform[particleRenderers.Length];

        for (int i = 0; i < particleRenderers.Length; i++)
        {
            particles[i] = particleRenderers[i].transform;
        }

        foreach (var item in particleRenderers)
        {
            item.enabled = false;
        }
    }

    IEnumerator Explosion_Coroutine(float time)
    {
        float speed = 1;
        float lerpTime = 0;
        float[] random = new float[particles.Length];
        for (int i = 0; i < random.Length; i++)
        {
            // Each piece gets one speed factor, drawn between randomSpeedFromTo.x and
            // randomSpeedFromTo.y, and keeps it for the whole explosion.
            random[i] = Random.Range(randomSpeedFromTo.x, randomSpeedFromTo.y);
        }

        while (lerpTime < time)
        {
            lerpTime += Time.deltaTime;

            float percentage = lerpTime / time;

            float speedPerc = Tweener.EaseOutSine(percentage);
            float alfaPerc = Tweener.EaseInCirc(percentage);

            // Alpha starts at 1 and moves toward 0 as alfaPerc grows; Mathf.Lerp clamps, so it
            // stays within 0 to 1.
            float alfa = Mathf.Lerp(1, 0, alfaPerc);

            foreach (var item in materials)
            {
                item.color = new Color(item.color.r, item.color.g, item.color.b, alfa);
            }

            // With specialEffect, speed is set once per frame and then multiplied by each piece's
            // factor in turn, so the factors compound down the array. Without it, each piece
            // starts again from the lerped speed. For example, a base of 50 with factors 0.5 and
            // 0.4 gives 25 and 10 with specialEffect, and 25 and 20 without.
            if (specialEffect == true)
            {
                speed = Mathf.Lerp(speedFromTo.x, speedFromTo.y, speedPerc);
            }

            for (int i = 0; i < particles.Length; i++)
            {
                if (specialEffect == false)
                {
                    speed = Mathf.Lerp(speedFromTo.x, speedFromTo.y, speedPerc);
                }

                float particleGravity = Mathf.Lerp(0, gravity, percentage);

                // The target is the piece's offset from middlePoint, pulled down by a gravity term
                // that grows from 0 to gravity over the run. Scaling it by 1000 puts the target
                // far out along that direction, so MoveTowards acts as a steady push.
                Vector3 endPosition = particles[i].position - middlePoint.position;
                endPosition.y -= particleGravity;
                endPosition *= 1000;

                speed *= random[i];

                float rotSpeed = speed * rotationSpeed;
                rotSpeed *= Time.deltaTime;

                // The spin rate follows speed; reverseRotation keeps it positive, otherwise it is
                // negated.
                rotSpeed = (reverseRotation) ? rotSpeed : -rotSpeed;
                particles[i].Rotate(new Vector3(rotSpeed, rotSpeed, rotSpeed));

                particles[i].position = Vector3.MoveTowards(particles[i].position,
                    endPosition, speed * Time.deltaTime);
            }

            yield return null;
        }

        // Restoring full alpha and hiding the pieces leaves the materials and the shared explosion
        // object ready for the next play.
        foreach (var item in materials)
        {
            item.color = new Color(item.color.r, item.color.g, item.color.b, 1);
        }

        foreach (var item in particleRenderers)
        {
            item.enabled = false;
        }
    }

}
