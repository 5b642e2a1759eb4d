/*
 * Probes connectivity by requesting a web page with WWW and records the result in the static
 * isConnected flag and in the internetConnection field. Awake clears the flag and starts a check.
 * Each banner event that asks to show an ad starts another check, until one succeeds and
 * unsubscribes the handler.
 */
using UnityEngine;
using System.Collections;

public class CheckInternetConnection : MonoBehaviour {
    /// <summary>
    /// Static, so shared by every instance; stays false until a request finishes without error.
    /// </summary>
    public static bool isConnected;

    public InternetConnection internetConnection;


    private void OnEnable()
    {
        EventManager.onShowAdMobBanner += OnShowAdMobBanner;
    }

    private void OnDisable()
    {
        EventManager.onShowAdMobBanner -= OnShowAdMobBanner;
    }
    private void Awake()
    {
        isConnected = false;
        CheckConnection();
    }

    private void OnShowAdMobBanner(bool displayBanner)
    {
        if (displayBanner)
        {
            CheckConnection();
        }
    }

    private void OnShoppingScreen(bool open)
    {
        if (open)
        {
            CheckConnection();
        }
    }

    private void CheckConnection()
    {
        StartCoroutine(checkInternetConnection_Coroutine((isConnected) =>
        {
            if (isConnected)
            {
                // Once connected, later banner events no longer trigger checks; removing an absent
                // handler in OnDisable has no effect.
                EventManager.onShowAdMobBanner -= OnShowAdMobBanner;
                this.internetConnection = InternetConnection.Connected;
            }
            else
            {
                this.internetConnection = InternetConnection.Disconected;
            }
        }));
    }

    IEnumerator checkInternetConnection_Coroutine(System.Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            action(false);
            isConnected = false;
        }
        else
        {
            action(true);
            isConnected = true;
        }
    }

    public enum InternetConnection
    {
        Connected, Disconected
    }
}
