/*
 * Keeps only coinsCount coin objects alive and recycles them along the level. Awake reads every
 * coin position placed under the CoinManager object, sorts them by x, hides the placed coins, and
 * clones the coinObject template onto the first coinsCount positions. A coroutine then watches
 * this object's x. When x plus offset passes the position at the current index, the oldest clone,
 * collected or not, moves to that position and is shown again, and the index advances.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Shows each the coin after specific amount of time, so the coin isn't shown all at the beginning
/// </summary>
public class PickupManager : MonoBehaviour
{
    public float offset = 10;
    public int coinsCount = 10;

    //Note:use empty GameObject as parent and place coins there
    private Transform coinsManager;
    public GameObject coinObject;
    /// <summary>
    /// Sorted by x in Awake, so indices follow the level from left to right.
    /// </summary>
    private Vector2[] coinsPosition;

    /// <summary>
    /// First-in, first-out order means the coin moved forward is always the one placed furthest
    /// back.
    /// </summary>
    private Queue<GameObject> allCoins;

    void Awake()
    {
        coinsManager = GameObject.FindWithTag("CoinManager").transform;
        GetCoinPosition();
        // Positions must be read before the parent is disabled, because GetComponentsInChildren
        // skips inactive objects by default; disabling the parent then hides every placed coin.
        coinsManager.gameObject.SetActive(false);
        //Prevent getting index out of range exeption,as we don't have max (20 - (positions.lenght - 1) = 4) coins at very least in this level
        coinsCount = SetMaxNumberOfCoins(coinsPosition.Length, coinsCount);
        // Clones copy the template, so it is made active with a trigger collider before any clone
        // is made.
        coinObject.SetActive(true);
        coinObject.GetComponent<Collider2D>().isTrigger = true;
        MakeCoinsQueue(coinObject, coinsPosition, coinsCount);

    }

    void Start()
    {
        StartCoroutine(CheckPlayerPosition(offset));
    }

    /// <summary>
    /// Hiding a touched coin doesn't dequeue it; it is shown again when its turn to move comes.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Coin"))
        {
            other.gameObject.SetActive(false);
            EventManager.OnCoinCollected();
	    }
    }

    IEnumerator CheckPlayerPosition(float offset)
    {
        int lastCoinPosition = coinsCount;
        // Runs until the last position has had its coin, then the coroutine ends; when coinsCount
        // equals the number of positions it never runs.
        while (lastCoinPosition < coinsPosition.Length)
        {
            // Example: offset 10, this object at x 45 and the position at the index at x 52: 55 >
            // 52, so that position gets the oldest coin. At most one coin moves per frame.
            if (transform.position.x + offset > coinsPosition[lastCoinPosition].x)
            {
                GameObject movedCoin = allCoins.Dequeue();
                movedCoin.transform.position = coinsPosition[lastCoinPosition]; 
                lastCoinPosition = increaseLastCoinPosition(lastCoinPosition);
                movedCoin.SetActive(true);
                
                allCoins.Enqueue(movedCoin);

            }
            yield return null;
        }
    }

    void GetCoinPosition()
    {
        Collider2D[] coins = coinsManager.GetComponentsInChildren<Collider2D>();
        
        coinsPosition = new Vector2[coins.Length];
        for (int i = 0; i < coins.Length; i++)
        {
            coinsPosition[i] = coins[i].transform.position;
        }
        // Ascending x order lets the coroutine walk the positions with a single increasing index.
        coinsPosition.Sort((x, y) =>
        {
            return x.x.CompareTo(y.x);
        });
    }

    void MakeCoinsQueue(GameObject coinObject,Vector2[] coinsPosition, int coinsCount)
    {
        allCoins = new Queue<GameObject>();

        Quaternion coinsRotation = Quaternion.identity;
        // Clones are rotated 90 degrees about x.
        coinsRotation.eulerAngles = new Vector3(90, 0, 0);

        // Clones start on the first coinsCount positions in x order.
        for (int i = 0; i < coinsCount; i++)
        {
            GameObject newCoin = Instantiate(coinObject, coinsPosition[i], coinsRotation);
            allCoins.Enqueue(newCoin);
        }
    }

    /// <summary>
    /// Caps the clone count at the number of positions, e.g. 10 requested with 6 placed gives 6, so
    /// MakeCoinsQueue never reads past the array.
    /// </summary>
    int SetMaxNumberOfCoins(int coinsPositionCount, int maxCoinsValue)
    {
        if (coinsPositionCount < maxCoinsValue)
        {
            maxCoinsValue = coinsPositionCount;
        }

        return maxCoinsValue;
    }

    int increaseLastCoinPosition(int index)
    {
        index++;

        return index;
    }
}
