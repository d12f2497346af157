using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps released objects per prefab and hands them out again before making new copies.
/// </summary>
public static class PoolManager
{
    private static Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
    private static Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// A pooled copy of the prefab, or a new one, placed and activated; like a new copy, it has no
    /// parent.
    /// </summary>
    public static GameObject CreateObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject go;
        if (pools.TryGetValue(prefab, out Stack<GameObject> pool) && pool.Count > 0)
        {
            go = pool.Pop();
            go.transform.SetParent(null);
            go.transform.position = position;
            go.transform.rotation = rotation;
        }
        else
        {
            go = GameObject.Instantiate(prefab, position, rotation);
            prefabs[go] = prefab;
        }
        go.SetActive(true);
        return go;
    }

    public static void ReleaseObject(GameObject go)
    {
        go.SetActive(false);
        GameObject prefab = prefabs[go];
        if (!pools.ContainsKey(prefab))
        {
            pools[prefab] = new Stack<GameObject>();
        }
        pools[prefab].Push(go);
    }
}
