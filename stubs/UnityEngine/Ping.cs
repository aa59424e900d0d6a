// Stand-in for Unity's Ping: this machine reaches nothing outside, so no packet is sent; the ping is done at once.
namespace UnityEngine
{
    public sealed class Ping
    {
        public Ping(string address) { }

        public bool isDone { get { return true; } }
    }
}
