/*
 * A data-only record grouping an unusedList of GameObjects, a source object, a maxAmount and a
 * folder.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    public List<GameObject> unusedList = new List<GameObject>();

    public GameObject source;
    public int maxAmount;
    public GameObject folder;
}
