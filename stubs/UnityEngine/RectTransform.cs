// Stand-in for Unity's RectTransform (UnityEngine): a Transform with UI layout values (anchoredPosition maps to the local x/y; no layout runs).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        Vector2 size = new Vector2(100, 100), min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector3 anchoredPosition3D
        {
            get => localPosition;
            set => localPosition = value;
        }
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 anchorMin { get => min; set => min = value; }
        public Vector2 anchorMax { get => max; set => max = value; }
        public Vector2 pivot { get => piv; set => piv = value; }
        public Rect rect => new Rect(-piv.x * size.x, -piv.y * size.y, size.x, size.y);
        public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float s) => size = axis == Axis.Horizontal ? new Vector2(s, size.y) : new Vector2(size.x, s);
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
        public enum Axis { Horizontal = 0, Vertical = 1 }
    }
}
