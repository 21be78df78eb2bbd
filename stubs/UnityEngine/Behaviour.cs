// Stand-in for the Unity engine (UnityEngine): Behaviour, a component that can be enabled and disabled. Nothing is drawn or heard.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                EngineHost.Sync(this);
            }
        }

        internal bool isActiveAndEnabled
        {
            get { return enabledFlag && !(gameObjectRef is null) && gameObjectRef.activeInHierarchy; }
        }
    }
}
