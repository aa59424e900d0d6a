// Stand-in for Unity's Animator and StateMachineBehaviour: nothing animates; parameters and plays are recorded,
// and the host can tell the state's behaviours that the state exited.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        // Records, not copied to clones: every SetTrigger in order, the last values set, the last Play.
        [NonSerialized] public List<string> triggers = new List<string>();
        [NonSerialized] public Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] public string playedState;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void Play(string stateName) { playedState = stateName; }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (var b in behaviours) if (b is T t) return t;
            return null;
        }

        // Host side: the current state exits.
        public void ExitState()
        {
            foreach (var b in behaviours.ToArray()) b.OnStateExit(this, default(AnimatorStateInfo), 0);
        }
    }
}
