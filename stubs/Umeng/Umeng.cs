// Stand-in for the Umeng analytics service: an event is only printed.
namespace Umeng
{
    public static class Analytics
    {
        public static void Event(string eventId, string label)
        {
            UnityEngine.Debug.Log("[Umeng stand-in] event " + eventId + ": " + label);
        }
    }
}
