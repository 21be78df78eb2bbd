// Stand-in for the Unity engine (UnityEngine): Animator keeping its parameters. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        // No state machine consumes it, so a set trigger stays set.
        public void SetTrigger(string name)
        {
            m_Bools[name] = true;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }
    }
}
