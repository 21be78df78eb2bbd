// Stand-in for the Unity engine (UnityEngine.UI): Graphic, Image, RawImage, Text keeping colour, texture and text. Nothing is drawn or heard.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;

        protected Image()
        {
        }

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class RawImage : Graphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        protected RawImage()
        {
        }

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";

        protected Text()
        {
        }

        // As in Unity, null is kept as an empty string.
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
