/*
 * Plays an acid death: PlayAnimation moves this object and the group found by the "CharExplosion"
 * tag to the player, then runs two coroutines side by side. MeltPlayer_Coroutine gives every piece
 * of the group the death material. It pushes each piece away from a point half a unit above the
 * player at its own random speed while spinning it, until the piece sinks below the last enemy
 * height. CharMove_Coroutine waits for the group to reach that height, then shows two stains,
 * grows one and lets ShowStain swap the other's mesh as the group travels right. The enemy
 * position comes only from EventManager.onEnemyPosition and is zero until it fires.
 */
using UnityEngine;
using System.Collections;

public class AcidDeathAnim : MonoBehaviour, IDeath
{
    private Transform acidMesh;
    public Transform blodyStain01;
    public Transform blodyStain02;
    private Renderer bloodyStain01Renderer;
    private Renderer bloodyStain02Renderer;
    public Mesh[] stains;
    private MeshFilter bloodMeshFilter;
    private float onGroundPos;
    private bool onGround;
    private Vector3 enemyPos;
    private int index;
    public Material deathMaterial;

    private MeshRenderer[] deathRendererParts;
    private Transform[] deathMeshParts;

    private void OnEnable()
    {
        EventManager.onEnemyPosition += OnEnemyPos;
    }

    private void OnDisable()
    {
        EventManager.onEnemyPosition -= OnEnemyPos;
        StopAllCoroutines();
    }

    private void Awake()
    {
        bloodyStain01Renderer = blodyStain01.GetComponent<Renderer>();
        bloodyStain02Renderer = blodyStain02.GetComponent<Renderer>();

        // The group is found by tag, so a tagged object must already exist when Awake runs;
        // FindGameObjectWithTag returns null otherwise and reading .transform throws.
        acidMesh = GameObject.FindGameObjectWithTag("CharExplosion").transform;

        deathRendererParts = acidMesh.GetComponentsInChildren<MeshRenderer>();

        // Each renderer's transform is stored at the same index, so index i means the same piece
        // in both arrays; MeltPlayer_Coroutine relies on this.
        deathMeshParts = new Transform[deathRendererParts.Length];
        for (int i = 0; i < deathMeshParts.Length; i++)
        {
            deathMeshParts[i] = deathRendererParts[i].transform;
        }

        bloodyStain01Renderer.enabled = false;
        bloodyStain02Renderer.enabled = false;

        bloodMeshFilter = blodyStain02.GetComponent<MeshFilter>();
        // index starts at 0, so the second stain first shows stains[0]; stains must not be empty.
        bloodMeshFilter.mesh = stains[index];
    }

    public void PlayAnimation()
    {
        transform.position = PlayerInfo.position;
        acidMesh.position = PlayerInfo.position;
        StartCoroutine(CharMove_Coroutine());
        StartCoroutine(MeltPlayer_Coroutine());
    }

    IEnumerator MeltPlayer_Coroutine()
    {
        float speed = 1.5f;
        float rotationSpeed = 100;
        Vector2 randomSpeedFromTo = new Vector2(.7f, 1.5f);
        // One speed is drawn per piece, between 0.7 and 1.5, and kept for the whole melt.
        float[] random = new float[deathMeshParts.Length];

        for (int i = 0; i < random.Length; i++)
        {
            random[i] = Random.Range(randomSpeedFromTo.x, randomSpeedFromTo.y);
        }


        foreach (var item in deathRendererParts)
        {
            item.enabled = true;
        }

        foreach (var item in deathRendererParts)
        {
            item.material = deathMaterial;
        }

        while (true)
        {
            acidMesh.position = PlayerInfo.position;
            Vector3 meltPosition = PlayerInfo.position;
            meltPosition.y += .5f;

            for (int i = 0; i < deathMeshParts.Length; i++)
            {
                // The piece's offset from the melt point, times 1000, is used as a far target
                // point; MoveTowards advances at most speed * deltaTime toward it each frame.
                Vector3 endPosition = deathMeshParts[i].position - meltPosition;
                endPosition *= 1000;
                speed = random[i];

                // rotationSpeed is shared and raised inside the per-piece loop, so it grows once
                // per piece per frame; for example, 10 pieces at 60 fps add about 0.83 a frame
                // until it passes 300.
                if (rotationSpeed < 300)
                {
                    rotationSpeed += Time.deltaTime * 5;
                }

                float rotSpeed = speed * -rotationSpeed;
                rotSpeed *= Time.deltaTime;



                // A piece moves only while it is above the enemy height minus 0.4. Below that it
                // is unparented, so moving acidMesh to the player each frame no longer drags it
                // along.
                if (enemyPos.y - .4f < deathMeshParts[i].position.y)
                {
                    deathMeshParts[i].position = Vector3.MoveTowards(deathMeshParts[i].position, endPosition, speed * Time.deltaTime);
                    deathMeshParts[i].Rotate(new Vector3(rotSpeed, rotSpeed, rotSpeed));
                }

                else
                if (deathMeshParts[i].parent != null)
                {
                    deathMeshParts[i].parent = null;
                }

                speed = 1.5f;
            }
            yield return null;
        }
    }

    IEnumerator CharMove_Coroutine()
    {
        float lerpTime = 0;
        float time = 1;

        Vector3 blodyStain01Scale = blodyStain01.localScale;
        while (lerpTime < time)
        {
            // lerpTime advances only once the group is at or below the enemy height, so the
            // one-second growth starts at landing, not at PlayAnimation.
            if (acidMesh.position.y <= enemyPos.y)
            {
                // Runs on the first grounded frame only: both stains appear, and the player's x is
                // recorded as the reference for ShowStain.
                if (!onGround)
                {
                    bloodyStain01Renderer.enabled = true;
                    bloodyStain02Renderer.enabled = true;
                    blodyStain02.position = new Vector3(PlayerInfo.position.x, enemyPos.y - .49f);
                    onGroundPos = PlayerInfo.position.x;
                    onGround = true;
                }

                blodyStain01.position = new Vector3(PlayerInfo.position.x, enemyPos.y - .48f);

                lerpTime += Time.deltaTime;
                float perc = lerpTime / time;

                // The scale grows linearly from 1.4 to 2.8; at perc 0.5 it is 2.1.
                blodyStain01Scale = Vector3.Lerp(Vector3.one * 1.4f, Vector3.one * 2.8f, perc);
                ShowStain();
            }

            blodyStain01.localScale = blodyStain01Scale;
            yield return null;
        }
    }

    private void OnEnemyPos(Vector3 position)
    {
        enemyPos = position;
    }

    private void ShowStain()
    {
        // Example: onGroundPos 5 and group x 6.4 give 6.1 > 6, so onGroundPos becomes 6 and the
        // next stain mesh is shown. Once index passes the array, the last mesh stays.
        if (acidMesh.position.x - 0.3f > onGroundPos + 1)
        {
            onGroundPos++;
            index++;
            if (index < stains.Length)
            {
                bloodMeshFilter.mesh = stains[index];
            }
        }
    }
}
