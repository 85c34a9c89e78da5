// Stand-in for Unity's Animator: parameters, and a current state taken from them (no clips are loaded or played).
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

    // A trigger starts its state at once (as an Any State transition would) and the state plays one clip length,
    // whatever is reset meanwhile; a true bool holds its state; the latest set wins, else "Idle". What the controller
    // asset holds beyond the parameter names, the scene builder sets: clip names that differ from their state's, and
    // the state a held state passes into when its first clip ends.
    public class Animator : Behaviour
    {
        public Dictionary<string, string> clips = new Dictionary<string, string>();
        public Dictionary<string, string> next = new Dictionary<string, string>();
        const float length = 0.5f;
        List<(string name, bool shot, float at)> on = new List<(string, bool, float)>();
        Dictionary<string, float> numbers = new Dictionary<string, float>();

        // A copy starts from the controller's defaults, as after Unity's Instantiate.
        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a.on = new List<(string, bool, float)>();
            a.numbers = new Dictionary<string, float>();
            return a;
        }

        string state
        {
            get
            {
                on.RemoveAll(e => e.shot && Time.time - e.at >= length);
                if (on.Count == 0) return "Idle";
                var e = on[on.Count - 1];
                return next.TryGetValue(e.name, out string n) && Time.time - e.at >= length ? n : e.name;
            }
        }

        public void SetTrigger(string name)
        {
            on.RemoveAll(e => e.shot);
            on.Add((name, true, Time.time));
        }

        public void SetBool(string name, bool value)
        {
            if (!value) on.RemoveAll(e => !e.shot && e.name == name);
            else if (!GetBool(name)) on.Add((name, false, Time.time));
        }

        public bool GetBool(string name) => on.Exists(e => !e.shot && e.name == name);
        public void SetFloat(string name, float value) => numbers[name] = value;
        public float GetFloat(string name) => numbers.TryGetValue(name, out float v) ? v : 0f;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            string s = state;
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = clips.TryGetValue(s, out string c) ? c : s } } };
        }
    }
}
