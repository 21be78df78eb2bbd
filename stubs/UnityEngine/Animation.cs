// Stand-in for the Unity engine (UnityEngine): legacy Animation, AnimationClip, AnimationState (time runs on Time.time). Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        // Set by the host when it builds a clip.
        public float length { get; set; }
    }

    public sealed class AnimationState
    {
        private readonly AnimationClip m_Clip;
        private float m_Time;
        private float m_Speed = 1f;
        private bool m_Playing;
        private float m_Since;   // Time.time at which m_Time was last brought up to date

        internal AnimationState(AnimationClip clip, string name)
        {
            m_Clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get { return m_Clip; } }
        public string name { get; set; }
        public float length { get { return m_Clip != null ? m_Clip.length : 0f; } }

        public float time
        {
            get { Advance(); return m_Time; }
            set { Advance(); m_Time = value; }
        }

        public float normalizedTime
        {
            get { return length == 0f ? 0f : time / length; }
            set { time = value * length; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { Advance(); m_Speed = value; }
        }

        internal bool playing { get { Advance(); return m_Playing; } }

        internal void Play()
        {
            Advance();
            m_Playing = true;
            m_Since = Time.time;
        }

        internal void Stop()
        {
            Advance();
            m_Playing = false;
        }

        // Moves time on by the game time passed while playing; like Unity's default wrap mode a
        // clip that runs off either end stops and rewinds to 0.
        private void Advance()
        {
            float now = Time.time;
            if (!m_Playing || now == m_Since)
            {
                m_Since = now;
                return;
            }
            m_Time += (now - m_Since) * m_Speed;
            m_Since = now;
            // Only this one end behaviour exists; Unity's other wrap modes, such as looping or
            // ping-pong, have no counterpart in this stub.
            if (m_Speed >= 0f ? m_Time >= length : m_Time <= 0f)
            {
                m_Playing = false;
                m_Time = 0f;
            }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        [SerializeField] private AnimationClip m_Clip;
        [SerializeField] private List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] private List<string> m_Names = new List<string>();
        [NonSerialized] private List<AnimationState> m_States;

        // Like assigning the clip in the Inspector, a default clip is also added to the states.
        public AnimationClip clip
        {
            get { return m_Clip; }
            set
            {
                m_Clip = value;
                if (value != null && this[value.name] == null)
                {
                    AddClip(value, value.name);
                }
            }
        }

        public AnimationState this[string name]
        {
            get { return States.Find(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return States.Exists(s => s.playing); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            List<AnimationState> states = States;
            AnimationState state = new AnimationState(clip, newName);
            int i = m_Names.IndexOf(newName);
            if (i >= 0)
            {
                m_Clips[i] = clip;
                states[i] = state;
            }
            else
            {
                m_Clips.Add(clip);
                m_Names.Add(newName);
                states.Add(state);
            }
        }

        public bool Play()
        {
            if (m_Clip == null)
            {
                return false;
            }
            return Play(m_Clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("Animation: no state named " + animation);
                return false;
            }
            foreach (AnimationState other in States)
            {
                if (other != state)
                {
                    other.Stop();
                }
            }
            state.Play();
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return States.ToArray().GetEnumerator();
        }

        private List<AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new List<AnimationState>();
                    for (int i = 0; i < m_Clips.Count; i++)
                    {
                        m_States.Add(new AnimationState(m_Clips[i], m_Names[i]));
                    }
                }
                return m_States;
            }
        }
    }
}
