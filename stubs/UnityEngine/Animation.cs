// Stand-in for the Unity engine: animation states that run in time. A state is made on first use
// and lasts 1 s; it plays from its normalizedTime at its speed (negative runs back) until it passes
// an end, or forever with WrapMode.Loop.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer, StopAll }

    public enum QueueMode { CompleteOthers, PlayNow }

    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float normalizedTime;
        public float length = 1f;
        internal bool playing;

        public static implicit operator bool(AnimationState s)
        {
            return s != null;
        }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        Queue<string> queued = new Queue<string>();
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                // A name with no state makes a new state lasting 1 s in this stub, where Unity
                // gives null for a clip the component does not hold.
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

        public bool Play(string name)
        {
            return Play(name, PlayMode.StopSameLayer);
        }

        public bool Play(string name, PlayMode mode)
        {
            // Every state stops, whatever the mode. Unity's StopSameLayer stops only the states on
            // the same layer.
            foreach (AnimationState s in states.Values) s.playing = false;
            this[name].playing = true;
            // This is always true in this stub, where Unity returns false when the clip cannot be
            // played.
            return true;
        }

        public AnimationState PlayQueued(string name, QueueMode mode)
        {
            if (isPlaying && mode == QueueMode.CompleteOthers) queued.Enqueue(name);
            else Play(name);
            return this[name];
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values)
            {
                s.playing = false;
                s.normalizedTime = 0f;
            }
        }

        internal void Advance(float dt)
        {
            if (!enabled) return;
            foreach (AnimationState s in states.Values.Where(s => s.playing))
            {
                s.normalizedTime += dt * s.speed / s.length;
                if (wrapMode == WrapMode.Loop) s.normalizedTime -= Mathf.Floor(s.normalizedTime);
                else if (s.normalizedTime > 1f || s.normalizedTime < 0f)
                {
                    s.playing = false;
                    s.normalizedTime = 0f;
                }
            }
            if (!isPlaying && queued.Count > 0) Play(queued.Dequeue());
        }

        internal override Component Clone()
        {
            var c = (Animation)base.Clone();
            c.states = states.ToDictionary(kv => kv.Key, kv => new AnimationState { name = kv.Key, speed = kv.Value.speed, normalizedTime = kv.Value.normalizedTime });
            c.queued = new Queue<string>();
            return c;
        }
    }
}
