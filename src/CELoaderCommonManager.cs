/*
 * Pools instances of prefabs, keyed either by a Resources path or, for prefabs passed in as
 * objects, by "not_res_" plus the object's instance ID. InstantiateGameObject finds or creates a
 * CELoadedPrefab record in the lazily created singleton's list and asks that record for an
 * instance. A record creates new copies until it holds reuseNum of them, then hands them out in
 * round-robin order. Records can carry a keyword so UnloadPrefabsByKeyword can drop a group at
 * once. That method destroys the prefab itself only for path-loaded records.
 */
using System.Collections.Generic;
using UnityEngine;

public class CELoadedPrefab
{
    public Object prefab;
    public string path = "";
    public string keyword = "";
    public bool isPersisit;
    public int reuseNum = 1;
    /// <summary>
    /// Holds every instance created for this record; entries destroyed elsewhere read as null and
    /// are dropped on the next TryGetReuseItem.
    /// </summary>
    public List<GameObject> reuseList = new List<GameObject>();
    private int currentUsingIndex = 0;
    /// <summary>
    /// Example with reuseNum 2: the first call creates A and returns it, and the second creates B
    /// and returns B. The third finds the list full, wraps the index to 0 and returns A again, so
    /// handed-out instances are shared rather than exclusive.
    /// </summary>
    public GameObject TryGetReuseItem()
    {
        reuseList.RemoveAll((x) => { return x == null; });
        if (reuseList.Count < reuseNum)
        {
            GameObject go = Object.Instantiate(prefab) as GameObject;
            // Persistent copies are parented under the manager object, which is marked
            // DontDestroyOnLoad, so they survive scene loads.
            if (isPersisit)
            {
                go.transform.SetParent(CELoaderCommonManager.Instance.transform);
            }
            reuseList.Add(go);
        }

        // The index can reach or pass the count after wrapping or after null entries were removed,
        // so it resets to the first item.
        if (currentUsingIndex >= reuseList.Count)
        {
            currentUsingIndex = 0;
        }

        GameObject result = reuseList[currentUsingIndex];
        currentUsingIndex++;
        return result;
    }

    public void CleanAll()
    {
        Object.Destroy(this.prefab);
        CleanReuse();
    }

    public void CleanReuse()
    {
        // Destroys the instances but leaves the list entries in place; they read as null
        // afterwards.
        foreach (GameObject go in reuseList)
        {
            Object.Destroy(go);
        }
    }
}
public class CELoaderCommonManager : MonoBehaviour
{
    private static CELoaderCommonManager _Instance;

    /// <summary>
    /// Called by Instance whenever no live manager exists, including after the old one was
    /// destroyed, because Unity's implicit bool is false for destroyed objects.
    /// </summary>
    public static void CreateManager()
    {
        GameObject go = new GameObject("CEUICommonManager");
        go.AddComponent<CELoaderCommonManager>();
        _Instance = go.GetComponent<CELoaderCommonManager>();
        GameObject.DontDestroyOnLoad(go);
    }

    public static CELoaderCommonManager Instance
    {
        get
        {
            if (!_Instance)
            {
                CreateManager();
            }
            return _Instance;
        }
    }

    public List<CELoadedPrefab> loadedPrefabs = new List<CELoadedPrefab>();

    void Awake()
    {

    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Matches are collected first because removing from loadedPrefabs inside the first loop would
    /// invalidate its enumerator. An empty keyword matches every record registered without one.
    /// </summary>
    public void UnloadPrefabsByKeyword(string s)
    {
        List<CELoadedPrefab> tobeRemoved = new List<CELoadedPrefab>();
        foreach (CELoadedPrefab prefab in loadedPrefabs)
        {
            if (prefab.keyword == s)
            {
                tobeRemoved.Add(prefab);
            }
        }

        foreach (CELoadedPrefab prefab in tobeRemoved)
        {
            // Records whose path contains "not_res" wrap an object passed in by the caller, so
            // only their copies are destroyed and that object is left alone.
            if (!prefab.path.Contains("not_res"))
            {
                prefab.CleanAll();
            }
            else
            {
                prefab.CleanReuse();
            }
            
            
            
            loadedPrefabs.Remove(prefab);
        }
    }

    public void UnloadPrefab(string path)
    {
        foreach (CELoadedPrefab prefab in loadedPrefabs)
        {
            if (prefab.path == path)
            {
                prefab.CleanAll();
                // Removing inside the foreach works here only because the method returns before
                // the enumerator advances again.
                loadedPrefabs.Remove(prefab);
                return;
            }
        }
    }

    public CELoadedPrefab GetLoadedPrefabByPath(string path)
    {
        foreach(CELoadedPrefab prefab in loadedPrefabs)
        {
            if(prefab.path == path)
            {
                return prefab;
            }
        }
        return null;
    }
    public CELoadedPrefab GetLoadedPrefabByGameObject(GameObject go)
    {
        // The key must be built the same way as in the GameObject overload of
        // InstantiateGameObject, or the lookup never matches.
        string realPath = "not_res_" + go.GetInstanceID();
        foreach(CELoadedPrefab prefab in loadedPrefabs)
        {
            if(prefab.path == realPath)
            {
                return prefab;
            }
        }
        return null;
    }

    /// <summary>
    /// Later calls with the same path reuse the existing record and ignore new reuseNum and
    /// registerKeyword values. When Resources.Load finds nothing, this returns null and keeps no
    /// record.
    /// </summary>
    public GameObject InstantiateGameObject(string path,int reuseNum=1,string registerKeyword="")
    {
        CELoadedPrefab loadedPrefab = GetLoadedPrefabByPath(path);
        if (loadedPrefab != null)
        {
            return loadedPrefab.TryGetReuseItem();
        }

        Object obj = Resources.Load(path);
        if (obj)
        {
            var newLoadedPrefab = new CELoadedPrefab();
            newLoadedPrefab.prefab = obj;
            newLoadedPrefab.reuseNum = reuseNum;
            newLoadedPrefab.keyword = registerKeyword;
            newLoadedPrefab.path = path;
            loadedPrefabs.Add(newLoadedPrefab);
            return newLoadedPrefab.TryGetReuseItem();
        }
        else
        {
            return null;
        }
    }

    public GameObject InstantiateGameObject(GameObject ins, int reuseNum = 1, string registerKeyword = "")
    {
        // Keyed by the passed object's instance ID, so two distinct objects get separate pools
        // even when they are copies of one asset.
        CELoadedPrefab loadedPrefab = GetLoadedPrefabByPath("not_res_" + ins.GetInstanceID());
        if (loadedPrefab != null)
        {
            return loadedPrefab.TryGetReuseItem();
        }

        Object obj = ins;
        // Unity's implicit bool also treats a destroyed object as missing.
        if (obj)
        {
            var newLoadedPrefab = new CELoadedPrefab();
            newLoadedPrefab.prefab = obj;
            newLoadedPrefab.reuseNum = reuseNum;
            newLoadedPrefab.keyword = registerKeyword;
            newLoadedPrefab.path = "not_res_" + ins.GetInstanceID();
            loadedPrefabs.Add(newLoadedPrefab);
            return newLoadedPrefab.TryGetReuseItem();
        }
        else
        {
            return null;
        }
    }
}
