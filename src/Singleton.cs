/*
 * Gives a MonoBehaviour type one shared instance, found by searching the scene on first access and
 * cached in a static field.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                // With no T in the scene it logs and returns null, and the next access searches
                // again.
                if (instance == null) 
                { 
                    Debug.Log("Nothing" + instance);
                    return null;
                }
            }
            return instance;
        }
    }
}
