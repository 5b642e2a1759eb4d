/*
 * At Awake, gathers the shared mesh name of every active MeshFilter and prints the total and
 * distinct counts. It then sorts the distinct names and writes them, one per line, to a text file
 * on drive D named after the active scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetMeshName : MonoBehaviour
{

    void Awake()
    {

        MeshFilter[] meshFilters = FindObjectsOfType<MeshFilter>();
        string[] nameOfEachMesh = new string[meshFilters.Length];
        print(meshFilters.Length);
        for (int i = 0; i < meshFilters.Length; i++)
        {
            nameOfEachMesh[i] = meshFilters[i].sharedMesh.name;
        }

        string[] distinctMeshNames = nameOfEachMesh.Distinct().ToArray();
        print(distinctMeshNames.Length);
        string fileName = SceneManager.GetActiveScene().name;
        System.Array.Sort(distinctMeshNames, (x, y) => x.CompareTo(y));
        System.IO.File.WriteAllLines(@"D:\AllObjectInScene_" + fileName + ".txt", distinctMeshNames);
    }
}
