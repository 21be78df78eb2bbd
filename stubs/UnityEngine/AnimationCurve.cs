// Stand-in for the Unity engine (UnityEngine): AnimationCurve and Keyframe (cubic Hermite curves). Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        [SerializeField] private float m_Time;
        [SerializeField] private float m_Value;
        [SerializeField] private float m_InTangent;
        [SerializeField] private float m_OutTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = inTangent;
            m_OutTangent = outTangent;
        }

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
        public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
        public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Keys;

        public AnimationCurve()
        {
            m_Keys = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // Copies in and out, kept sorted by time (stable for equal times).
        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                List<Keyframe> sorted = new List<Keyframe>(value ?? new Keyframe[0]);
                for (int i = 1; i < sorted.Count; i++)
                {
                    Keyframe k = sorted[i];
                    int j = i - 1;
                    while (j >= 0 && sorted[j].time > k.time)
                    {
                        sorted[j + 1] = sorted[j];
                        j--;
                    }
                    sorted[j + 1] = k;
                }
                m_Keys = sorted.ToArray();
            }
        }

        public int length { get { return m_Keys.Length; } }

        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0)
            {
                return 0f;
            }
            // Times outside the keys always clamp to the end values here; Unity's preWrapMode and
            // postWrapMode, which can loop or ping-pong instead, have no counterpart in this stub.
            if (n == 1 || time <= m_Keys[0].time)
            {
                return m_Keys[0].value;
            }
            if (time >= m_Keys[n - 1].time)
            {
                return m_Keys[n - 1].value;
            }

            // Last key with key.time <= time; the next key is then strictly later than time.
            int lo = 0, hi = n - 1;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) / 2;
                if (m_Keys[mid].time <= time)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }

            Keyframe k0 = m_Keys[lo];
            Keyframe k1 = m_Keys[lo + 1];
            float dt = k1.time - k0.time;
            float m0 = k0.outTangent * dt;
            float m1 = k1.inTangent * dt;
            if (float.IsInfinity(m0) || float.IsInfinity(m1))
            {
                return k0.value; // stepped key
            }

            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value
                + (s3 - 2f * s2 + s) * m0
                + (-2f * s3 + 3f * s2) * k1.value
                + (s3 - s2) * m1;
        }

        // Sets both tangents of the key to a weighted blend of the slopes to its neighbours
        // (weight 0 = their average, 1 = the left slope, -1 = the right slope); end keys take the
        // slope to their only neighbour.
        public void SmoothTangents(int index, float weight)
        {
            int n = m_Keys.Length;
            if (n < 2 || index < 0 || index >= n)
            {
                return;
            }

            float m;
            if (index == 0)
            {
                m = Slope(m_Keys[0], m_Keys[1]);
            }
            else if (index == n - 1)
            {
                m = Slope(m_Keys[n - 2], m_Keys[n - 1]);
            }
            else
            {
                float left = Slope(m_Keys[index - 1], m_Keys[index]);
                float right = Slope(m_Keys[index], m_Keys[index + 1]);
                m = (1f + weight) * 0.5f * left + (1f - weight) * 0.5f * right;
            }
            m_Keys[index].inTangent = m;
            m_Keys[index].outTangent = m;
        }

        private static float Slope(Keyframe a, Keyframe b)
        {
            float dx = b.time - a.time;
            return dx == 0f ? 0f : (b.value - a.value) / dx;
        }
    }
}
