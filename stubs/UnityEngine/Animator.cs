// Stand-in for the Unity engine: Animator as a state name with a clock. The host gives states a
// clip length and end events; a played state ends after its length, sends its events with
// SendMessage and the animator goes back to its default state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public string stringParameter;
        public AnimationEvent() { }
        public AnimationEvent(string functionName, string stringParameter)
        {
            this.functionName = functionName;
            this.stringParameter = stringParameter;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        public int shortNameHash => hash;
    }

    public class Animator : Behaviour
    {
        sealed class Clip { public float length; public AnimationEvent[] events; }

        public string defaultState;
        Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        string current;          // null: the default state
        double time;
        bool finished;           // shown at its end pose; no more events
        int plays;

        public float speed { get; set; } = 1;
        public string CurrentState => current ?? defaultState;

        public void SetClip(string state, float length, params AnimationEvent[] endEvents) =>
            clips[state] = new Clip { length = length, events = endEvents ?? new AnimationEvent[0] };

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);

        // normalizedTime: -Infinity keeps a running state as it is; +Infinity shows the end pose.
        public void Play(string stateName, int layer, float normalizedTime)
        {
            bool keep = float.IsNegativeInfinity(normalizedTime) || float.IsNaN(normalizedTime);
            if (keep && stateName == CurrentState && !finished) return;
            plays++;
            current = stateName;
            finished = false;
            time = 0;
            clips.TryGetValue(stateName ?? "", out var clip);
            if (float.IsPositiveInfinity(normalizedTime)) { finished = true; time = clip?.length ?? 0; }
            else if (!keep && normalizedTime > 0 && clip != null) time = normalizedTime * clip.length;
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { hash = StringToHash(CurrentState ?? "") };
        }

        // FNV-1a, 32 bits.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char ch in name ?? "") { h ^= ch; h *= 16777619; }
            return unchecked((int)h);
        }

        internal void Advance(float deltaTime)
        {
            var state = CurrentState;
            if (state == null || finished || !clips.TryGetValue(state, out var clip) || speed <= 0) return;
            time += deltaTime * speed;
            if (time < clip.length - 1e-5) return;
            int before = plays;
            foreach (var ev in clip.events)
            {
                if (ev == null || string.IsNullOrEmpty(ev.functionName)) continue;
                go.SendMessage(ev.functionName, ev.stringParameter);
                if (destroyed) return;
            }
            // An event that played another state wins over the return to the default state.
            if (before == plays) { current = null; time = 0; finished = false; }
        }

        internal override void CopyFrom(Component source)
        {
            base.CopyFrom(source);
            var a = (Animator)source;
            defaultState = a.defaultState;
            speed = a.speed;
            clips = new Dictionary<string, Clip>(a.clips);
            floats = new Dictionary<string, float>(a.floats);
        }
    }
}
