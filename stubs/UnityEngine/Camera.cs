// Stand-in for Unity's Camera and Screen: orthographic projection math only (the camera's rotation is ignored).
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_Depth;
        [SerializeField] int m_CullingMask = -1;
        [SerializeField] CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public CameraClearFlags clearFlags { get { return m_ClearFlags; } set { m_ClearFlags = value; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// (0,0) is the view's bottom left, (1,1) its top right; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                (position.x - c.x) / (2f * m_OrthographicSize * aspect) + 0.5f,
                (position.y - c.y) / (2f * m_OrthographicSize) + 0.5f,
                position.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x - 0.5f) * 2f * m_OrthographicSize * aspect,
                c.y + (position.y - 0.5f) * 2f * m_OrthographicSize,
                c.z + position.z);
        }

        /// In pixels, (0,0) at the screen's bottom left.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        /// Whether a point on this layer shows in this camera (with a tenth of the view as margin).
        internal bool Sees(Vector3 world, int layer)
        {
            if ((m_CullingMask & (1 << layer)) == 0) return false;
            Vector3 v = WorldToViewportPoint(world);
            return v.x >= -0.1f && v.x <= 1.1f && v.y >= -0.1f && v.y <= 1.1f;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static bool fullScreen { get; set; }
    }
}
