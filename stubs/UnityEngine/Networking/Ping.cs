// Stand-in for Unity's Ping: this machine reaches nothing outside, so no packet is sent; the ping is done at once
// with time -1.
namespace UnityEngine
{
    public sealed class Ping
    {
        public Ping(string address) { ip = address; }

        public string ip { get; private set; }
        public bool isDone { get { return true; } }
        public int time { get { return -1; } }
    }
}
