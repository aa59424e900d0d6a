// Stand-in for Unity's RectTransform (UnityEngine): a Transform with UI layout values (anchoredPosition maps to the local x/y; no layout runs).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
