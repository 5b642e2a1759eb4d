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
            float numberFloat = GetNormalizedPlayerPos();
            int nubmerInt = GetCountOfRepeat();
            bool moveDown = killMe ? CountMoveDown(nubmerInt - 1) : CountMoveDown(nubmerInt);
            if (moveDown)
            {
                float percentage = Tweener.Interpolation(numberFloat, downMoveType);
                position = Vector3.Lerp(to, from, percentage);
            }
            else
            {
                float percentage = Tweener.Interpolation(numberFloat, upMoveType);
                position = Vector3.Lerp(from, to, percentage);
            }
            transform.position = position;

            yield return null;
        }
    }

    float GetNormalizedPlayerPos()
    {
        float val = transform.position.x - PlayerInfo.position.x + offset;
        val %= distance;
        float absVal = Mathf.Abs(val / distance);
        absVal = transform.position.x + offset > PlayerInfo.position.x ? 1 - absVal : absVal;
        return absVal;
    }

    int GetCountOfRepeat()
    {
        float val = transform.position.x - PlayerInfo.position.x + offset;
        int absVal = (int)(val / distance);
        absVal = Mathf.Abs(transform.position.x + offset > PlayerInfo.position.x ? absVal - 100000 : absVal - 100001);
        return absVal;
    }

    bool CountMoveDown(int number)
    {
        int val = number % 2;
        bool absVal = val == 0 ? false : true;
        return absVal;
    }
}
