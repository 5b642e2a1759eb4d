/*
 * Moves an object back and forth along moveTo, with its place set only by the player's x distance
 * rather than by time. After two frames it makes its body kinematic. It then waits until the
 * player is within visibleFromTo.x units before it. While the player is less than visibleFromTo.y
 * units past it, each stretch of `distance` units of player travel is one half-swing, alternating
 * direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class GilotinaEnemyMove : MonoBehaviour {

    public bool killMe;
    public Tweener.EaseType downMoveType;
    public Tweener.EaseType upMoveType;
    public float offset;
    public Vector2 visibleFromTo = new Vector2(30, 15);
    public Vector3 moveTo = new Vector3(0, 1, 0);
    public float distance = 2.5f;

    IEnumerator Start()
    {
        yield return null;
        yield return null;
        GetComponent<Rigidbody2D>().isKinematic = true;
        while (PlayerInfo.position.x < transform.position.x - visibleFromTo.x)
        {
            yield return null;
        }
        Vector3 from = transform.position;
        Vector3 to = transform.position + moveTo;
        Vector3 position = Vector3.zero;
        while (PlayerInfo.position.x < transform.position.x + visibleFromTo.y)
        {
            float normalizedPos = GetNormalizedPlayerPos();
            int repeatCount = GetCountOfRepeat();
            // killMe shifts the count by one, which flips the parity and so inverts the phase of
            // the swing.
            bool moveDown = killMe ? IsMovingDown(repeatCount - 1) : IsMovingDown(repeatCount);
            if (moveDown)
            {
                float percentage = Tweener.Interpolation(normalizedPos, downMoveType);
                position = Vector3.Lerp(to, from, percentage);
            }
            else
            {
                float percentage = Tweener.Interpolation(normalizedPos, upMoveType);
                position = Vector3.Lerp(from, to, percentage);
            }
            transform.position = position;

            yield return null;
        }
    }

    float GetNormalizedPlayerPos()
    {
        // Uses d = object x − player x + offset; for example, with distance 2.5 and d = 6, 6 % 2.5
        // = 1, giving 0.4, and since the object is ahead this is flipped to 0.6.
        float distanceToPlayer = transform.position.x - PlayerInfo.position.x + offset;
        distanceToPlayer %= distance;
        float normalizedPos = Mathf.Abs(distanceToPlayer / distance);
        // Flipping only on the ahead side makes the value rise as the player closes in, on both
        // sides.
        normalizedPos = transform.position.x + offset > PlayerInfo.position.x ? 1 - normalizedPos : normalizedPos;
        return normalizedPos;
    }

    int GetCountOfRepeat()
    {
        float distanceToPlayer = transform.position.x - PlayerInfo.position.x + offset;
        // The cast truncates toward zero, so d in (0, 2.5) and d in (−2.5, 0) both give 0.
        int repeatCount = (int)(distanceToPlayer / distance);
        // The two offsets differ by one so those twin zero intervals get different parity: (2.5,
        // 5) gives 99999 (down), (0, 2.5) gives 100000 (up), (−2.5, 0) gives 100001 (down) and
        // (−5, −2.5) gives 100002 (up).
        repeatCount = Mathf.Abs(transform.position.x + offset > PlayerInfo.position.x ? repeatCount - 100000 : repeatCount - 100001);
        return repeatCount;
    }

    bool IsMovingDown(int repeatCount)
    {
        return repeatCount % 2 != 0;
    }
}
