// Stand-in for UnityEngine.Animation (Unity engine): legacy animation without curves. Any name is a clip of one second
// that plays once (at its end the state stops and rewinds); Play() plays `clip`, which the scene builder sets (no
// playAutomatically). Playing states advance by Time.deltaTime * speed after LateUpdate of each frame while the
// component is active and enabled.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        // Play state is not copied by Instantiate: a copy starts with no clip playing.
        [System.NonSerialized]
        private List<AnimationState> m_states;

        public AnimationClip clip { get; set; }

        public bool isPlaying
        {
            get { return States.Exists(s => s.enabled); }
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = States.Find(s => s.name == name);
                if (state == null)
                {
                    state = new AnimationState(name);
                    States.Add(state);
                }
                return state;
            }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        // Playing a clip that is already playing does not restart it; a stopped clip starts from its current time
        // (0 unless set). The other clips stop.
        public bool Play(string animation)
        {
            if (animation == null || !gameObject.activeInHierarchy)
            {
                return false;
            }
            AnimationState target = this[animation];
            foreach (AnimationState s in States)
            {
                if (s != target)
                {
                    s.Rewind();
                }
            }
            target.enabled = true;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return States.Exists(s => s.name == name && s.enabled);
        }

        public void Stop()
        {
            States.ForEach(s => s.Rewind());
        }

        public void Sample()
        {
            // Applies the current pose at once; there are no curves, so nothing changes.
        }

        private List<AnimationState> States
        {
            get { return m_states ??= new List<AnimationState>(); }
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Engine.TweenStep += (dt, unscaledDt) =>
            {
                foreach (Animation a in FindObjectsOfType<Animation>())
                {
                    if (a.enabled)
                    {
                        a.States.ForEach(s => s.Advance(dt));
                    }
                }
            };
        }
    }
}
