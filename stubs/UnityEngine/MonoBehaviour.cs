// Stand-in for Unity's MonoBehaviour (UnityEngine): script base with coroutines and Invoke timers, run by the Engine frame loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time, frame = Time.frameCount });
        public void CancelInvoke() => Engine.invokes.RemoveAll(t => t.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(t => t.owner == this && t.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
