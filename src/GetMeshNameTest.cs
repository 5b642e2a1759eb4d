/*
 * For each index from 0 up to SceneManager.sceneCount − 1, calls LoadScene and adds the shared
 * mesh names of the MeshFilters that FindObjectsOfType returns at that point. Afterwards it sorts
 * the distinct names and writes them to a file on drive D named after the active scene.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetMeshNameTest : MonoBehaviour
{

    void Awake()
    {
        List<string> nameOfEachMesh = new List<string>();
        for(int i = 0; i < SceneManager.sceneCount; i++)
        {
            SceneManager.LoadScene(i);

            MeshFilter[] meshFilters = FindObjectsOfType<MeshFilter>();
            for (int j = 0; j < meshFilters.Length; j++)
            {
                nameOfEachMesh.Add(meshFilters[j].sharedMesh.name);
            }

        }

        string[] distinctMeshNames = nameOfEachMesh.Distinct().ToArray();
        
        string fileName = SceneManager.GetActiveScene().name;
        System.Array.Sort(distinctMeshNames, (x, y) => x.CompareTo(y));

        System.IO.File.WriteAllLines(@"D:\AllObjectInScene_" + fileName + ".txt", distinctMeshNames);
    }
}
