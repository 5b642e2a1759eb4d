using UnityEngine;

public class ParticleSetUpScript : MonoBehaviour
{
    // fields
    // Properties
    //delegates
    //main class metods
    private void Start()
    {
    }

}
