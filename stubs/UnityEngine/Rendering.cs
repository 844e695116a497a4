// Stands in for Unity's rendering, audio and animation (UnityEngine: Renderer, LineRenderer, Material,
// Mesh, MeshFilter, Camera, Light, ParticleSystem, AudioSource, AudioClip, Animation, AnimationState,
// AnimationClip, PlayMode): nothing is drawn or played; values set are kept. A Camera projects as a
// plain perspective camera (60 degrees, the screen's aspect), so screen points map to world rays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool m_enabled = true;
        private Material m_material;
        private Material[] m_materials;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public Material material
        {
            get
            {
                if ((object)m_material == null)
                    m_material = new Material();
                return m_material;
            }
        }

        public Material[] materials
        {
            get
            {
                if (m_materials == null)
                    m_materials = new Material[] { material };
                return m_materials;
            }
        }
    }

    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
        public void SetWidth(float start, float end) { }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale { get; set; }

        public Color GetColor(string propertyName)
        {
            Color c;
            return m_colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return m_offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }

        /// <summary>
        /// The value is dropped, unlike Unity, which keeps it on the material.
        /// </summary>
        public void SetFloat(string propertyName, float value) { }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// A fixed unit box at the origin, whatever the mesh; Unity computes bounds from the mesh's
        /// vertices.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Vector3.zero, Vector3.one); } }
    }

    public class MeshFilter : Component
    {
        private Mesh m_mesh;

        public Mesh sharedMesh
        {
            get
            {
                if ((object)m_mesh == null)
                    m_mesh = new Mesh();
                return m_mesh;
            }
        }
    }

    public class Camera : Behaviour
    {
        private const float m_fieldOfView = 60f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.s_objects.ToArray())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if ((object)c != null && c.enabled)
                            return c;
                    }
                return null;
            }
        }

        private float TanHalf { get { return Mathf.Sin(m_fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(m_fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        private float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
            Vector3 local = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (local.z == 0f)
                return new Vector3(0f, 0f, 0f);
            float nx = local.x / (local.z * TanHalf * Aspect), ny = local.y / (local.z * TanHalf);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        private float m_volume = 1f;

        public AudioClip clip { get; set; }

        public float volume
        {
            get { return m_volume; }
            set { m_volume = value; }
        }

        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        private readonly string m_name;

        internal AnimationState(string name)
        {
            m_name = name;
            speed = 1f;
        }

        public string name { get { return m_name; } }
        public float speed { get; set; }
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // Any name gives a state, made on first use, where Unity gives null for a clip the
                // component lacks.
                if (!m_states.TryGetValue(name, out s))
                {
                    s = new AnimationState(name);
                    m_states[name] = s;
                }
                return s;
            }
        }

        /// <summary>
        /// Always true here; Unity returns false when the clip is not found.
        /// </summary>
        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public bool Play(string animation, PlayMode mode) { return true; }
        public void CrossFade(string animation) { }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { }
        public void Stop() { }
    }
}
