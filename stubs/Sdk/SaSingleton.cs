// Stand-in for the Stan's Assets common core singleton base (SA.Common.Pattern.Singleton<T>): Instance
// hands back the live T it already holds, else an active T found in the scene, else a new one on its
// own GameObject; whichever it is, that object is kept across scene loads.
using System.Linq;
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectsOfType<T>().FirstOrDefault();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                        Debug.Log("[Singleton] created " + typeof(T).Name);
                    }
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }
}
