/*
 * Awake looks for an object tagged AdMob and instantiates the adMobBanner prefab only when none
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject newLoader;
    public GameObject adMobBanner;

    private void Awake()
    {
        GameObject adMobManager = GameObject.FindGameObjectWithTag("AdMob");
        if (adMobManager == null)
        {
            print("AdMob Banner hase been Instantiated");
            Instantiate(adMobBanner);

        }
    }
}
