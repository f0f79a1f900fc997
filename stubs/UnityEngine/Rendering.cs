// A plain stand-in for the Unity engine: what renders or plays. Nothing is drawn or heard; each
// type keeps the state that the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public sealed class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var value) ? value : Vector2.zero;
    }

    public sealed class MeshRenderer : Component
    {
        Material instance;
        public Material material => instance ?? (instance = new Material());
    }

    /// <summary>A blank placeholder image with a name.</summary>
    public sealed class Sprite : Object { }

    public sealed class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public sealed class Canvas : Behaviour { }

    /// <summary>Alive while playing, for its duration.</summary>
    public sealed class ParticleSystem : Component
    {
        public float duration = 1;
        public bool playOnAwake;
        float stopTime = -1;

        internal override void Activated()
        {
            if (playOnAwake) Play();
        }

        public void Play() => stopTime = Time.time + duration;
        public void Stop() => stopTime = -1;
        public bool IsAlive() => Time.time < stopTime;
    }

    public sealed class Animator : Behaviour
    {
        /// <summary>How many triggers have been set, for the start's printout.</summary>
        public int triggersSet { get; private set; }

        public static int StringToHash(string name) => name.GetHashCode();
        public void SetTrigger(int id) => triggersSet++;
    }

    /// <summary>A silent placeholder clip of a given length.</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays its clip from when its object is activated until the clip's length has passed.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startTime;

        internal override void Activated() => startTime = Time.time;

        public bool isPlaying => gameObject.activeInHierarchy && !(clip is null) && Time.time < startTime + clip.length;
    }

    /// <summary>Draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
