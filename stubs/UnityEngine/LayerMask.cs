// Stand-in for Unity's LayerMask (UnityEngine): a bit mask of layers that converts to int.
namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;
        public static implicit operator int(LayerMask m) => m.mask;
    }
}
