/*
 * Declares notification scheduling entry points and lifecycle hooks, all with empty bodies.
 */
using UnityEngine;

public class IOSLocalzNotification : MonoBehaviour
{
    public static void NotificationMessage(string message, int week, int hour, int min, bool isRepeatDay)
    {
    }

    public static void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay)
    {
    }

    void Awake()
    {
    }

    void OnApplicationPause(bool paused)
    {
    }

    void CleanNotification()
    {
    }
}
