// Stand-in for Unity's enums and small value types (UnityEngine) that the scripts name.
namespace UnityEngine
{
    public enum KeyCode { Tab = 9, Escape = 27 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    // A finger on the screen (no touches are ever reported).
    public struct Touch { }
}
