// Stand-in for Unity's Animator and StateMachineBehaviour: nothing animates; triggers and floats are recorded,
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
        // Every SetTrigger in order (not copied to clones).
        [NonSerialized] public List<string> triggers = new List<string>();
        // The last value of each float parameter (not copied to clones).
        [NonSerialized] public Dictionary<string, float> floats = new Dictionary<string, float>();
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }

        // Host side: the current state exits.
        public void ExitState()
        {
            foreach (var b in behaviours.ToArray()) b.OnStateExit(this, default(AnimatorStateInfo), 0);
        }
    }
}
