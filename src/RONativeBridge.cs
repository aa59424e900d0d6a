/*
 * Persistent singleton whose CallFromUnity returns an empty string in the editor and on devices
 * alike.
 */
using UnityEngine;

public class RONativeBridge : PersistentSingleton<RONativeBridge>
{
    private static AndroidJavaObject _uniRateInterface;

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public string CallFromUnity(string function, string param = "")
    {
        if(Application.isEditor)
        {
            return "";
        }

        return "";
    }
}
