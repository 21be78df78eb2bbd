// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip, AudioListener keeping play state. Nothing is drawn or heard.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool m_Playing;
        private bool m_Paused;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool isPlaying { get { return m_Playing && !m_Paused; } }

        // Without a clip nothing plays, as in Unity.
        public void Play()
        {
            m_Playing = m_Clip != null;
            m_Paused = false;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        public void Pause()
        {
            m_Paused = true;
        }

        public void UnPause()
        {
            m_Paused = false;
        }
    }
}
