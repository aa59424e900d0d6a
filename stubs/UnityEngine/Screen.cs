// Stand-in for Unity's Screen (UnityEngine): a settable screen size in pixels (portrait phone by default).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }
}
