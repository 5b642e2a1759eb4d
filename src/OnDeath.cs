using UnityEngine;

public class OnDeath : MonoBehaviour
{

    // Awake is called when the script instance is being loaded.
    void Awake()
    {

    }

    // Start is called just before any of the Update methods is called the first time.
    void Start()
    {

    }

    // Update is called every frame, if the MonoBehaviour is enabled.

    void Update()
    {

    }
}
