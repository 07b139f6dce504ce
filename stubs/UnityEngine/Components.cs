// Stand-in for Unity's rendering, audio, animation and particle components: they keep state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// This returns a new shader for any name, whereas Unity's Shader.Find returns null when no
        /// shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader) { this.shader = shader; }
    }

    public class Renderer : Component
    {
        internal bool visible;
        internal Material m_Material;

        public bool enabled { get; set; } = true;
        public bool isVisible { get { return visible; } }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material(null)); }
            set { m_Material = value; }
        }

        // The materials after the first (a renderer may have several, e.g. a fill and an edge).
        internal Material[] m_MoreMaterials = new Material[0];

        public Material[] materials
        {
            get { Material[] all = new Material[1 + m_MoreMaterials.Length]; all[0] = material; m_MoreMaterials.CopyTo(all, 1); return all; }
            set { m_Material = value.Length > 0 ? value[0] : null; m_MoreMaterials = value.Length > 1 ? value[1..] : new Material[0]; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Color[] colors { get; set; } = new Color[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class AudioClip : Object { }

    public class AudioBehaviour : Behaviour { }

    public class AudioSource : AudioBehaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// No sound plays, and isPlaying stays true until Stop. In Unity, isPlaying turns false by
        /// itself when a clip that does not loop reaches its end.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : AudioBehaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }

    public class AnimationState
    {
        public string name;
        public float length;
    }

    /// <summary>Legacy animation: playing a clip sends its registered events (EngineLoop.RegisterClip).</summary>
    public class Animation : Behaviour
    {
        /// <summary>The default clip's name, as the Inspector sets it.</summary>
        public string clip;

        internal string current;
        internal float endsAt;

        public bool isPlaying { get { return current != null && Time.time < endsAt; } }

        public bool Play() { return Play(clip); }

        /// <summary>
        /// This returns true for any name that is not null, even one with no registered clip (it
        /// then lasts 0 seconds). Unity's Animation.Play returns false when it has no clip to play.
        /// </summary>
        public bool Play(string animation)
        {
            if (animation == null) return false;
            current = animation;
            endsAt = Time.time + EngineLoop.PlayClip(this, animation, 0f);
            return true;
        }

        public void Rewind()
        {
            if (isPlaying) Play(current);
        }

        public AnimationState CrossFadeQueued(string animation)
        {
            float delay = Mathf.Max(0f, endsAt - Time.time);
            current = animation;
            float length = EngineLoop.PlayClip(this, animation, delay);
            endsAt = Time.time + delay + length;
            return new AnimationState { name = animation, length = length };
        }
    }

    /// <summary>Keeps the last state played and the parameters; playing a state sends its events.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public string CurrentState { get; private set; }
        public float speed { get; set; } = 1f;

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            CurrentState = stateName;
            EngineLoop.PlayClip(this, stateName, 0f);
        }

        /// <summary>
        /// The transition duration is ignored here, so the state switches at once and its events
        /// are scheduled from now, with no blend as in Unity's CrossFade.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, 0f); }

        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }

        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
        }

        readonly List<Particle> particles = new List<Particle>();

        public bool isPlaying { get; private set; }
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void Clear() { particles.Clear(); }

        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < maxParticles; i++)
                particles.Add(new Particle { position = transform.position, remainingLifetime = 1f });
        }

        public int GetParticles(Particle[] array)
        {
            int n = Math.Min(array.Length, particles.Count);
            for (int i = 0; i < n; i++) array[i] = particles[i];
            return n;
        }

        public void SetParticles(Particle[] array, int size)
        {
            particles.Clear();
            for (int i = 0; i < size && i < array.Length; i++)
                if (array[i].remainingLifetime > 0f) particles.Add(array[i]);
        }
    }
}
