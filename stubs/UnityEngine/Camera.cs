// Stand-in for the Unity engine (UnityEngine): the camera's projection between world and screen (origin bottom-left, in pixels). Nothing is drawn or heard.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_NearClipPlane = 0.3f;
        [SerializeField] float m_FarClipPlane = 1000f;
        float m_Aspect = -1f;

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        /// <summary>
        /// Both clip planes are public in Unity but internal here, so code outside this assembly
        /// cannot read or set them.
        /// </summary>
        internal float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
        internal float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }

        // The screen's width / height until set.
        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; }
            set { m_Aspect = value; }
        }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.all)
                {
                    if (go == null || !go.activeInHierarchy || go.tag != "MainCamera")
                    {
                        continue;
                    }
                    foreach (Camera cam in go.GetComponents<Camera>())
                    {
                        if (cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        // Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
        void HalfExtents(out float halfWidth, out float halfHeight)
        {
            halfHeight = m_Orthographic ? m_OrthographicSize : (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            halfWidth = halfHeight * aspect;
        }

        // Viewport point (0..1, z = distance along forward) to a point in the camera's space.
        Vector3 ViewportToCameraSpace(Vector3 position)
        {
            float hw, hh;
            HalfExtents(out hw, out hh);
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
            if (m_Orthographic)
            {
                return new Vector3(nx * hw, ny * hh, position.z);
            }
            return new Vector3(nx * hw * position.z, ny * hh * position.z, position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ViewportToCameraSpace(position);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 viewport = new Vector3(position.x / Screen.width, position.y / Screen.height, m_NearClipPlane);
            Vector3 near = ViewportToCameraSpace(viewport);
            Quaternion rot = transform.rotation;
            Vector3 origin = transform.position + rot * near;
            Vector3 direction = m_Orthographic ? rot * Vector3.forward : rot * near;
            return new Ray(origin, direction);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hw, hh;
            HalfExtents(out hw, out hh);
            float depth = m_Orthographic ? 1f : local.z;
            float nx = local.x / (hw * depth), ny = local.y / (hh * depth);
            // Always spans the full screen; Unity maps through the camera's viewport rect, which
            // this stub does not have.
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }
    }
}
