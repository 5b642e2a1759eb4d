/*
 * Reacts to GunEnemy.onShot when the number matches gunNumber. Each matching shot flings the next
 * character part away from the player, plays the next instantiated animation at that part and
 * drops the next blood mesh under the player. Awake instantiates the animation prefabs, caches
 * their IAnimated components and hides the blood meshes. The index walks through these parallel
 * arrays together and wraps at the animation count.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayBloodOnShoot : MonoBehaviour {

    public int gunNumber = 0;
    public GameObject[] animatedObjects;
    public Transform[] cahracterParts;
    public Transform[] bloodyMeshes;

    MeshRenderer[] bloodyMeshRenderers;

    IAnimated[] animated;

    int[] randomIndexes;

    bool coroutineIsRunnig;
    bool shootNow = false;
    float speed = 20;

    int index;

    void OnEnable()
    {
        GunEnemy.onShot += OnShot;
    }

    void OnDisable()
    {
        GunEnemy.onShot -= OnShot;
    }

    void Awake()
    {
        Init();
        PlayRandomOrder();
    }

    void Init ()
    {
        for (int i = 0; i < animatedObjects.Length; i++)
        {
            animatedObjects[i] = Instantiate(animatedObjects[i]);
        }

        animated = new IAnimated[animatedObjects.Length];
        for (int i = 0; i < animatedObjects.Length; i++)
        {
            animated[i] = animatedObjects[i].GetComponent<IAnimated>();
        }

        bloodyMeshRenderers = new MeshRenderer[bloodyMeshes.Length];
        for (int i = 0; i < bloodyMeshes.Length; i++)
        {
            bloodyMeshRenderers[i] = bloodyMeshes[i].GetComponent<MeshRenderer>();

            bloodyMeshRenderers[i].enabled = false;
        }
    }

    void PlayRandomOrder ()
    {
        System.Random random = new System.Random();

        int[] arrayToShuffle = new int[animated.Length];
        for (int i = 0; i < arrayToShuffle.Length; i++)
        {
            arrayToShuffle[i] = i;
        }

        randomIndexes = arrayToShuffle.OrderBy(x => random.Next()).ToArray();
    }

    void OnShot(int number)
    {
        float randomSpeed = Random.Range(0.8f, 1.2f);

       
        Vector3 forceDirection = Vector3.zero;
        Vector3 forceRotation = Vector3.one * 15;

        // Shots from other guns are ignored. Gun 2 aims the part at an offset of -10 in x and +10
        // in z from the player with a spin of 1 per frame, and gun 1 at -10 in x and -10 in z with
        // a spin of -15. Any other matching number gets no offset and a spin of 15. A random
        // factor between 0.8 and 1.2 scales both.
        if (number == gunNumber)
        {
            if (number == 2)
            {
                forceDirection = new Vector3(10, 0, 10);
                forceRotation = Vector3.one * 1;
            }

            if (number == 1)
            {
                forceDirection = new Vector3(10, 0, -10);
                forceRotation = forceRotation * -1;
            }

            forceDirection *= randomSpeed;
            forceRotation *= randomSpeed;

            // Only this lookup wraps with modulo. The other arrays are indexed directly, so
            // cahracterParts, animatedObjects and bloodyMeshes each need at least as many entries
            // as animated.
            StartCoroutine(MoveParticle(cahracterParts[(index) % cahracterParts.Length], forceDirection, forceRotation));

            animatedObjects[index].transform.position = cahracterParts[index].position;
            animatedObjects[index].transform.parent = transform;
            animated[index].PlayAnimation();

            //Blood mesh
            bloodyMeshRenderers[index].enabled = true;
            PlaceMeshUnderPlayer(bloodyMeshes[index]);

            // The index advances once per matching shot and goes back to 0 after the last
            // animation, so with 3 animations it runs 0, 1, 2, 0.
            index++;
            if (index >= animated.Length)
            {
                index = 0;
            }
        }
    }

    void OnDestroy()
    {
        foreach (var item in animatedObjects)
        {
            if (item != null)
            {
                Destroy(item);
            }
        }

        StopAllCoroutines();
    }

    IEnumerator MoveParticle (Transform particle, Vector3 direction, Vector3 rotation)
    {
        Vector3 targetPosition = new Vector3(PlayerInfo.position.x - direction.x,
            PlayerInfo.position.y - direction.y, 
            PlayerInfo.position.z + direction.z);

        // This loop never ends by itself, and OnDestroy stops it. Each frame the target sinks 2
        // units per second while the part chases it at speed 20 and spins by rotation.
        while (true)
        {
            targetPosition.y -= Time.deltaTime * 2;
            particle.position = Vector3.MoveTowards(particle.position, targetPosition, speed * Time.deltaTime);

            particle.Rotate(rotation);

            yield return null;
        }
    }

    void PlaceMeshUnderPlayer (Transform bloodyMesh)
    {
        // Detaching the blood mesh keeps it in place if this object moves.
        bloodyMesh.parent = null;
        Vector3 position = PlayerInfo.position;
        position.y -= 0.48f;

        bloodyMesh.position = position;
        bloodyMesh.rotation = Quaternion.Euler(new Vector3(0, Random.Range(0f, 360f), 0));
        // The scale grows with index and multiplies the current scale: index 0 gives 0.8 times and
        // index 2 gives 1.4 times. Because the index wraps, a reused mesh is scaled again each
        // time.
        bloodyMesh.localScale *= 0.8f + (index * 0.3f);
    }
}
