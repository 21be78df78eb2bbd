// Stand-in for the Unity engine (UnityEngine.UI): layout components and GraphicRaycaster as data (there is no layout pass). Nothing is drawn or heard.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] private RectOffset m_Padding = new RectOffset();

        protected LayoutGroup()
        {
        }

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }

        protected RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

        // Unity's layout pass calls this; nothing is measured here.
        public virtual void CalculateLayoutInputHorizontal()
        {
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] private Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] private Vector2 m_Spacing = new Vector2(0f, 0f);

        protected GridLayoutGroup()
        {
        }

        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        protected ContentSizeFitter()
        {
        }
    }

    public class LayoutElement : UIBehaviour
    {
        [SerializeField] private float m_MinWidth = -1f;

        protected LayoutElement()
        {
        }

        public virtual float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
    }

    public class GraphicRaycaster : UIBehaviour
    {
        protected GraphicRaycaster()
        {
        }
    }
}
