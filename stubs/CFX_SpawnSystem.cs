// Stand-in for the Cartoon FX spawner: hands out a live copy of the prefab.
using UnityEngine;

public class CFX_SpawnSystem
{
    public static GameObject GetNextObject(GameObject sourceObj, bool activateObject)
    {
        GameObject copy = Object.Instantiate(sourceObj);
        copy.SetActive(activateObject);
        return copy;
    }
}
