// Stand-in for the Unity engine (not Unity): an Animator that plays clips registered as data by the
// game's start, the way clip assets are: a length, events sent to the Animator's own object, an
// optional start and end scale, a next state, and scaled or unscaled time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationClip
    {
        public string name;
        public float length;
        public bool loop;
        public string next;
        public bool hasStartScale, hasEndScale, hasEndPosition;
        public Vector3 startScale, endScale, endPosition;
        public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

        public AnimationClip(string name, float length) { this.name = name; this.length = length; }

        public AnimationClip Event(float time, string method)
        {
            events.Add(new KeyValuePair<float, string>(time, method));
            return this;
        }

        public AnimationClip Scale(Vector3? from, Vector3? to)
        {
            hasStartScale = from.HasValue;
            hasEndScale = to.HasValue;
            startScale = from ?? Vector3.one;
            endScale = to ?? Vector3.one;
            return this;
        }

        /// <summary>Moves the object's local position to the given one over the clip.</summary>
        public AnimationClip MoveTo(Vector3 position)
        {
            hasEndPosition = true;
            endPosition = position;
            return this;
        }

        public AnimationClip Then(string state) { next = state; return this; }
        public AnimationClip Looping() { loop = true; return this; }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;

        public bool IsName(string name) { return m_Name == name; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        public string defaultState;
        public bool unscaledTime;
        public Dictionary<string, string> triggers = new Dictionary<string, string>();
        public Dictionary<string, StateMachineBehaviour> behaviours = new Dictionary<string, StateMachineBehaviour>();

        [NonSerialized] string m_State;
        [NonSerialized] float m_Time;
        [NonSerialized] float m_Fired;
        [NonSerialized] Vector3 m_StartPosition;

        public Animator Clip(AnimationClip clip)
        {
            clips.Add(clip);
            if (defaultState == null)
            {
                defaultState = clip.name;
            }
            return this;
        }

        internal override void EngineEnable()
        {
            m_State = null;
            if (defaultState != null)
            {
                Play(defaultState);
            }
        }

        /// <summary>
        /// The layer argument is ignored, and only the state name is available.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { m_Name = m_State }; }

        /// <summary>
        /// transitionDuration is ignored: this stub switches states at once with no blend.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

        /// <summary>
        /// In this stub a trigger maps straight to a state that plays at once, and an unmapped
        /// trigger does nothing.
        /// </summary>
        public void SetTrigger(string name)
        {
            string state;
            if (triggers.TryGetValue(name, out state))
            {
                Play(state);
            }
        }

        public void Play(string stateName)
        {
            StateMachineBehaviour smb;
            if (m_State != null && behaviours.TryGetValue(m_State, out smb))
            {
                smb.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
            }
            m_State = stateName;
            m_Time = 0;
            m_Fired = -1;
            m_StartPosition = transform.localPosition;
            AnimationClip clip = Current();
            if (clip != null && clip.hasStartScale)
            {
                transform.localScale = clip.startScale;
            }
            if (behaviours.TryGetValue(stateName, out smb))
            {
                smb.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
            }
        }

        AnimationClip Current()
        {
            foreach (AnimationClip c in clips)
            {
                if (c.name == m_State)
                {
                    return c;
                }
            }
            return null;
        }

        internal void Tick()
        {
            AnimationClip clip = Current();
            if (clip == null || (m_Fired >= clip.length && !clip.loop))
            {
                return;
            }
            m_Time += unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (clip.hasEndPosition)
            {
                transform.localPosition = Vector3.Lerp(m_StartPosition, clip.endPosition, m_Time / clip.length);
            }
            string state = m_State;
            foreach (KeyValuePair<float, string> e in clip.events.ToArray())
            {
                if (e.Key > m_Fired && e.Key <= m_Time && m_State == state && gameObject.activeInHierarchy)
                {
                    gameObject.SendMessage(e.Value);
                }
            }
            if (m_State != state)
            {
                return;
            }
            m_Fired = Math.Min(m_Time, clip.length);
            if (m_Time < clip.length)
            {
                return;
            }
            if (clip.hasEndScale)
            {
                transform.localScale = clip.endScale;
            }
            if (clip.loop)
            {
                m_Time = 0;
                m_Fired = -1;
            }
            else if (clip.next != null)
            {
                Play(clip.next);
            }
        }
    }
}
