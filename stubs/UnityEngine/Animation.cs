// Stand-in for Unity's legacy Animation and AnimationState (UnityEngine): named states that play for their clip's length.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
        }

        public string name { get; }
        public AnimationClip clip { get; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length => clip != null ? clip.length : 1f;
    }

    public class Animation : Behaviour, IEnumerable
    {
        // Per-component state list; a copy of the component gets its own.
        private List<AnimationState> states = new List<AnimationState>();

        internal override Object ShallowClone()
        {
            Animation copy = (Animation)base.ShallowClone();
            copy.states = new List<AnimationState>();
            foreach (var s in states)
                copy.states.Add(new AnimationState(s.name, s.clip) { speed = s.speed });
            return copy;
        }

        public AnimationClip clip { get; set; }

        private List<AnimationState> List
        {
            get
            {
                // Only the default clip ever becomes a state here, while Unity's Animation also
                // holds every clip added in the inspector or by AddClip.
                if (clip != null && Find(states, clip.name) == null)
                    states.Add(new AnimationState(clip.name, clip));
                return states;
            }
        }

        private static AnimationState Find(List<AnimationState> list, string name)
        {
            foreach (var s in list) if (s.name == name) return s;
            return null;
        }

        public bool Play()
        {
            if (clip == null) return false;
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            var list = List;
            var target = Find(list, animation);
            if (target == null) return false;
            foreach (var s in list)
            {
                if (s == target) continue;
                s.enabled = false;
                s.time = 0f;
            }
            target.enabled = true;
            target.time = 0f;
            return true;
        }

        public void Stop()
        {
            foreach (var s in List)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public IEnumerator GetEnumerator() => new List<AnimationState>(List).GetEnumerator();

        internal override void EngineUpdate()
        {
            foreach (var s in List)
            {
                if (!s.enabled) continue;
                s.time += Time.deltaTime * s.speed;
                // Every state stops on reaching its length, whereas Unity keeps looping states
                // whose wrap mode is Loop.
                if (s.time >= s.length || s.time < 0f)
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
        }
    }
}
