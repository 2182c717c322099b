// Stand-in for the Unity engine: the built-in components the game uses (Camera, AudioSource,
// Animator, Renderer, LineRenderer, colliders) and Physics. Nothing is rendered, played or
// simulated: they keep the state the game sets.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        int m_CullingMask = -1;
        bool m_Orthographic;
        float m_OrthographicSize = 5f;

        public int cullingMask
        {
            get { return m_CullingMask; }
            set { m_CullingMask = value; }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Scene.AllSceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        // A plain orthographic mapping: the screen spans 2 * orthographicSize units vertically
        // around the camera; z is the distance in front of it.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfH = m_OrthographicSize;
            float halfW = halfH * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * halfW, (position.y / Screen.height * 2f - 1f) * halfH, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0.3f));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }
    }

    public sealed class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f;
        bool m_Loop;
        bool m_Playing;
        float m_StartTime;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        // Playing lasts the clip's length (for ever when looping); there is no sound.
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Clip == null) return false;
                return m_Loop || Time.time - m_StartTime < m_Clip.length;
            }
        }

        public void Play()
        {
            m_Playing = m_Clip != null;
            m_StartTime = Time.time;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }

    public sealed class Animator : Behaviour
    {
        internal string m_State;
        float m_Speed = 1f;

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public void Play(string stateName)
        {
            m_State = stateName;
        }
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Material;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material(Shader.Find("Diffuse"));
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        public void SetVertexCount(int count)
        {
            System.Array.Resize(ref m_Positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < m_Positions.Length) m_Positions[index] = position;
        }
    }

    public class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public sealed class BoxCollider : Collider
    {
        Vector3 m_Center;
        Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }

    public sealed class MeshCollider : Collider
    {
    }

    public class Collision
    {
    }

    // No colliders are simulated: rays hit nothing.
    public sealed class Physics
    {
        // For the Player: the collider under the current touch, null for none. There is no
        // geometry, so a ray hits this collider (while it is enabled and its object active) and
        // nothing else.
        public static Collider touched;

        static bool Hit(out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            if ((object)touched == null || touched.m_Destroyed || !touched.enabled || !touched.gameObject.activeInHierarchy) return false;
            hitInfo.m_Transform = touched.transform;
            return true;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Hit(out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Hit(out hitInfo);
        }

        public static RaycastHit[] RaycastAll(Ray ray)
        {
            RaycastHit hit;
            return Hit(out hit) ? new RaycastHit[] { hit } : new RaycastHit[0];
        }
    }
}
