// Stand-in for Unity's Animator: parameters, and a current state taken from them (no clips are loaded).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Behaviour
    {
        List<string> triggers = new List<string>();
        List<string> bools = new List<string>();
        Dictionary<string, float> numbers = new Dictionary<string, float>();

        // A copy starts from the controller's defaults, as after Unity's Instantiate.
        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a.triggers = new List<string>();
            a.bools = new List<string>();
            a.numbers = new Dictionary<string, float>();
            return a;
        }

        string state => triggers.Count > 0 ? triggers[triggers.Count - 1] : bools.Count > 0 ? bools[bools.Count - 1] : "Idle";

        public void SetTrigger(string name)
        {
            triggers.Remove(name);
            triggers.Add(name);
        }

        public void ResetTrigger(string name) => triggers.Remove(name);

        public void SetBool(string name, bool value)
        {
            triggers.Remove(name);
            bools.Remove(name);
            if (value) bools.Add(name);
        }

        public bool GetBool(string name) => bools.Contains(name) || triggers.Contains(name);
        public void SetFloat(string name, float value) => numbers[name] = value;
        public float GetFloat(string name) => numbers.TryGetValue(name, out float v) ? v : 0f;
        public void SetInteger(string name, int value) => numbers[name] = value;
        public int GetInteger(string name) => (int)GetFloat(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state } } };
    }
}
