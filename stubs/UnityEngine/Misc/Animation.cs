// Stand-in for UnityEngine.Animation (Unity engine): legacy animation without curves. Any name is a clip of one second
// that plays once (at its end the state stops and rewinds); Play() plays `clip`, which the scene builder sets (no
// playAutomatically). Playing states advance by Time.deltaTime * speed after LateUpdate of each frame while the
// component is active and enabled.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        private static readonly HashSet<Animation> s_live = new HashSet<Animation>(ReferenceEqualityComparer.Instance);

        private AnimationClip m_clip;
        // Play state is not copied by Instantiate: a copy starts with no clip playing.
        [System.NonSerialized]
        private List<AnimationState> m_states;

        public Animation()
        {
            s_live.Add(this);
        }

        public AnimationClip clip
        {
            get { return m_clip; }
            set
            {
                m_clip = value;
                if (value != null)
                {
                    GetState(value.name, value);
                }
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States)
                {
                    if (s.enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public AnimationState this[string name]
        {
            get { return GetState(name, null); }
        }

        public bool Play()
        {
            return m_clip != null && Play(m_clip.name);
        }

        public bool Play(string animation)
        {
            if (animation == null || !gameObject.activeInHierarchy)
            {
                return false;
            }
            s_live.Add(this);
            AnimationState target = GetState(animation, null);
            foreach (AnimationState s in States)
            {
                if (s != target)
                {
                    Rewind(s);
                }
            }
            // Playing a clip that is already playing does not restart it; a stopped clip starts
            // from its current time (0 unless set).
            target.enabled = true;
            target.weight = 1f;
            return true;
        }

        public bool IsPlaying(string name)
        {
            foreach (AnimationState s in States)
            {
                if (s.name == name)
                {
                    return s.enabled;
                }
            }
            return false;
        }

        public void Stop()
        {
            foreach (AnimationState s in States)
            {
                Rewind(s);
            }
        }

        public void Sample()
        {
            // Applies the current pose at once; there are no curves, so nothing changes.
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(States).GetEnumerator();
        }

        private List<AnimationState> States
        {
            get { return m_states ??= new List<AnimationState>(); }
        }

        private AnimationState GetState(string name, AnimationClip clip)
        {
            foreach (AnimationState s in States)
            {
                if (s.name == name)
                {
                    return s;
                }
            }
            if (clip == null)
            {
                clip = m_clip != null && m_clip.name == name ? m_clip : new AnimationClip { name = name };
            }
            AnimationState state = new AnimationState(name, clip);
            States.Add(state);
            return state;
        }

        private static void Rewind(AnimationState s)
        {
            s.enabled = false;
            s.weight = 0f;
            s.time = 0f;
        }

        private static void Step(float dt, float unscaledDt)
        {
            List<Animation> dead = null;
            foreach (Animation a in s_live)
            {
                if (a == null)
                {
                    (dead ??= new List<Animation>()).Add(a);
                }
                else if (a.isActiveAndEnabled)
                {
                    foreach (AnimationState s in a.States)
                    {
                        s.Advance(dt);
                    }
                }
            }
            if (dead != null)
            {
                foreach (Animation a in dead)
                {
                    s_live.Remove(a);
                }
            }
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Engine.TweenStep += Step;
            Engine.ResetWorld += s_live.Clear;
        }
    }
}
