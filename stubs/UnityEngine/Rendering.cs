// Stand-in for the Unity engine (UnityEngine): renderers, materials, meshes, textures, lights, particles, text and canvas components keeping their state. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material m_SharedMaterial;
        [NonSerialized] private Material m_Instance;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>
        /// This stub counts the renderer as visible whenever it is enabled and its object is active
        /// in the hierarchy. Unity only reports it visible while some camera actually sees it.
        /// </summary>
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }

        /// <summary>
        /// These bounds are centred on the transform's world position and sized by its lossyScale,
        /// whatever mesh is attached. Unity instead gives the world-space box around the rendered
        /// geometry.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Bounds b = new Bounds();
                b.center = transform.position;
                b.size = transform.lossyScale;
                return b;
            }
        }

        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; } }

        // The first read makes this renderer its own copy of the shared material and uses it from then on.
        public Material material
        {
            get
            {
                if (m_Instance == null || m_Instance != m_SharedMaterial)
                {
                    m_Instance = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material();
                    m_Instance.name = (m_SharedMaterial != null ? m_SharedMaterial.name : "Default-Material") + " (Instance)";
                    m_SharedMaterial = m_Instance;
                }
                return m_Instance;
            }
            set { m_SharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] private Mesh m_Mesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];

        // Copies in and out, as in Unity.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        // "_Color" starts white, the default of the usual shaders.
        public Material()
        {
            m_Colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
            name = source.name;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            return m_Colors.TryGetValue(name, out value) ? value : Color.clear;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_Offsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return m_Offsets.TryGetValue(name, out value) ? value : new Vector2(0f, 0f);
        }
    }

    public class Texture : Object
    {
        private int m_Width;
        private int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public sealed class Texture2D : Texture
    {
        internal byte[] data;

        /// <summary>
        /// Only the size is kept. No pixel data is allocated, so data stays null until LoadImage
        /// stores encoded bytes.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Keeps the encoded bytes; the size is read from a PNG or JPEG header. False when it is neither.
        public bool LoadImage(byte[] data)
        {
            this.data = data == null ? null : (byte[])data.Clone();
            int w, h;
            if (!ReadSize(this.data, out w, out h))
            {
                return false;
            }
            width = w;
            height = h;
            return true;
        }

        private static bool ReadSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null)
            {
                return false;
            }
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
                return true;
            }
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8)
            {
                return false;
            }
            int i = 2;
            while (i + 9 < d.Length && d[i] == 0xFF)
            {
                byte marker = d[i + 1];
                if (marker == 0xFF)
                {
                    i++;
                    continue;
                }
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    h = d[i + 5] << 8 | d[i + 6];
                    w = d[i + 7] << 8 | d[i + 8];
                    return true;
                }
                i += 2 + (d[i + 2] << 8 | d[i + 3]);
            }
            return false;
        }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class Light : Behaviour
    {
    }

    public sealed class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
        public static Color fogColor { get; set; }
        public static Material skybox { get; set; }

        static RenderSettings()
        {
            ResetState();
        }

        // Unity's defaults for a new scene.
        internal static void ResetState()
        {
            ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
            ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f, 1f);
            ambientGroundColor = new Color(0.047f, 0.043f, 0.035f, 1f);
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            skybox = null;
        }
    }

    public sealed class ParticleSystem : Component
    {
        private int m_ParticleCount;
        private bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        // Particles emitted so far; they never die here.
        public int particleCount { get { return m_ParticleCount; } }

        public void Emit(int count)
        {
            m_ParticleCount += count;
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }

    public class TextAsset : Object
    {
        private readonly string m_Text;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Text = text;
        }

        public string text { get { return m_Text; } }

        public override string ToString()
        {
            return m_Text;
        }
    }

    public sealed class TextMesh : Component
    {
        [SerializeField] private string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] private Camera m_Camera;

        public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;

        public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
    }

    [Serializable]
    public class RectOffset
    {
        [SerializeField] private int m_Left;
        [SerializeField] private int m_Right;
        [SerializeField] private int m_Top;
        [SerializeField] private int m_Bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            m_Left = left;
            m_Right = right;
            m_Top = top;
            m_Bottom = bottom;
        }

        public int left { get { return m_Left; } set { m_Left = value; } }
        public int right { get { return m_Right; } set { m_Right = value; } }
        public int top { get { return m_Top; } set { m_Top = value; } }
        public int bottom { get { return m_Bottom; } set { m_Bottom = value; } }
    }
}
