/*
 * Serializable start/end pairs for Vector3, Vector2 and float whose Evaluate interpolates linearly
 * between the two ends, with t clamped to 0..1 by Unity's Lerp.
 */
using UnityEngine;

namespace UIAnimation
{
    [System.Serializable]
    public class StartEndVector3
    {
        public Vector3 start;
        public Vector3 end;

        public StartEndVector3 (Vector3 initialize)
        {
            // Both ends begin equal, so an unedited pair yields that same value for any t.
            start = end = initialize;
        }

        public Vector3 Evaluate(float t)
        {
            return Vector3.Lerp(start, end, t);
        }
    }

    [System.Serializable]
    public class StartEndVector2
    {
        public Vector2 start;
        public Vector2 end;

        public StartEndVector2(Vector2 initialize)
        {
            start = end = initialize;
        }

        public Vector2 Evaluate(float t)
        {
            return Vector2.Lerp(start, end, t);
        }
    }

    [System.Serializable]
    public class StartEndfloat
    {
        public float start;
        public float end;

        public StartEndfloat(float start, float end)
        {
            this.start = start;
            this.end = end;
        }

        public float Evaluate(float t)
        {
            // Example: start 0, end 2 and t 0.25 give 0.5, while t 1.5 gives 2.
            return Mathf.Lerp(start, end, t);
        }
    }
}
