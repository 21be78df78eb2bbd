/*
 * On Awake, spawns the GlobalObjects resource only if no object of that name exists, then renames
 * it so later checks find it and keeps it across scene loads.
 */
using UnityEngine;

public class PersistantObjectManagement : MonoBehaviour
{
    private void Awake()
    {
        if (GameObject.Find("GlobalObjects") == null)
        {
            GameObject go = GameObject.Instantiate(Resources.Load("GlobalObjects"), Vector3.zero, Quaternion.identity) as GameObject;
            go.name = "GlobalObjects";
            DontDestroyOnLoad(go);
        }
    }
}
