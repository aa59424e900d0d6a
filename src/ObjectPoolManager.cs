/*
 * Pools the short-lived effects and coins. Each ObjectPool in pools has a source prefab, a maxAmount
 * and a folder, and is looked up by the source's name. Get activates an unused object, or makes a new
 * one while the pool holds fewer than maxAmount, so that its OnEnable places it; Free deactivates it
 * and puts it back.
 */
using UnityEngine;

public class ObjectPoolManager : MonoBehaviour
{
    public ObjectPool[] pools;

    private ObjectPool Pool(string name)
    {
        return System.Array.Find(pools, p => p.source.name == name);
    }

    public GameObject Get(string name)
    {
        ObjectPool pool = Pool(name);
        GameObject go;
        if (pool.unusedList.Count > 0)
        {
            go = pool.unusedList[pool.unusedList.Count - 1];
            pool.unusedList.RemoveAt(pool.unusedList.Count - 1);
        }
        else if (pool.folder.transform.childCount < pool.maxAmount)
        {
            go = Instantiate(pool.source, pool.folder.transform);
            go.name = name;
        }
        else
        {
            return null;
        }
        go.SetActive(true);
        return go;
    }

    public void Free(GameObject go)
    {
        go.SetActive(false);
        Pool(go.name).unusedList.Add(go);
    }
}
