// Stand-in for the engine's legacy Animation component: clips by name with a length, played, stopped
// and timed; no pose is computed.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    // Default plays once, as Once does.
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class AnimationState
    {
        public string name;
        public float length, time, speed = 1f;
        public int layer;
        public WrapMode wrapMode;
        internal bool playing;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = clip.length };
        }

        public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }

        public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        // A clip that is already playing goes on from where it is.
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                Debug.Log("The animation state " + animation + " could not be played because it couldn't be found on " + name);
                return false;
            }
            foreach (AnimationState other in states.Values.Where(o => o != s && (mode == PlayMode.StopAll || o.layer == s.layer)))
                other.playing = false;
            if (!s.playing) s.time = 0;
            s.playing = true;
            return true;
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null) s.playing = false;
        }

        // A clip that does not loop stops after its length, scaled by its speed.
        internal void Tick()
        {
            foreach (AnimationState s in states.Values.Where(s => s.playing && s.wrapMode != WrapMode.Loop))
            {
                s.time += Time.deltaTime * s.speed;
                if (s.time >= s.length) s.playing = false;
            }
        }
    }
}
