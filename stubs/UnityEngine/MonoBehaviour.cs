// Stand-in for Unity's MonoBehaviour (UnityEngine): script base with coroutines and Invoke timers, run by the Engine frame loop.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            return m == null ? null : Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.stack.Contains(routine))) c.stopped = true; }
        public void StopCoroutine(string methodName) { foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.methodName == methodName)) c.stopped = true; }
        public void StopAllCoroutines() { foreach (var c in Engine.coroutines.Where(c => c.owner == this)) c.stopped = true; }

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time, frame = Time.frameCount });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate, frame = Time.frameCount });
        public void CancelInvoke() => Engine.invokes.RemoveAll(t => t.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(t => t.owner == this && t.method == methodName);
        public bool IsInvoking() => Engine.invokes.Any(t => t.owner == this);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(t => t.owner == this && t.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
