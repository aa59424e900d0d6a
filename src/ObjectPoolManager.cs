/*
 * Pools the short-lived effects and coins. Each ObjectPool in pools has a source prefab, a maxAmount
 * and a folder, and is looked up by the source's name. Get activates an unused object, or makes a new
 * one while the pool holds fewer than maxAmount, so that its OnEnable places it; Free deactivates it
 * and puts it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager : MonoBehaviour
{
    public ObjectPool[] pools;

    private Dictionary<string, ObjectPool> poolByName = new Dictionary<string, ObjectPool>();
    private Dictionary<string, int> madeCount = new Dictionary<string, int>();

    void Awake()
    {
        foreach (ObjectPool pool in pools)
        {
            poolByName[pool.source.name] = pool;
            madeCount[pool.source.name] = 0;
        }
    }

    public GameObject Get(string name)
    {
        ObjectPool pool = poolByName[name];
        GameObject go;
        if (pool.unusedList.Count > 0)
        {
            go = pool.unusedList[pool.unusedList.Count - 1];
            pool.unusedList.RemoveAt(pool.unusedList.Count - 1);
        }
        else if (madeCount[name] < pool.maxAmount)
        {
            go = Instantiate(pool.source, pool.folder.transform);
            go.name = name;
            madeCount[name]++;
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
        poolByName[go.name].unusedList.Add(go);
    }
}
