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

        string[] difrentNamesOfMeshes = nameOfEachMesh.Distinct().ToArray();
        print(difrentNamesOfMeshes.Length);
        string fileName = SceneManager.GetActiveScene().name;
        System.Array.Sort(difrentNamesOfMeshes, (x, y) => x.CompareTo(y));
        System.IO.File.WriteAllLines(@"D:\AllObjectInScene_" + fileName + ".txt", difrentNamesOfMeshes);
    }
}
