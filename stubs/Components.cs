// Stand-in for the Unity engine: the built-in components the scripts use, holding their values
// plainly (nothing is drawn or heard). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(string name) { this.name = name; }
        public Material(Material source) : this(source.name + " (Instance)")
        {
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0f;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        Material shared = new Material("Sprites-Default");
        [NonSerialized] bool owned;

        // Reading material gives this renderer its own copy of the material it was given, as Unity does.
        public Material material
        {
            get
            {
                if (!owned) shared = new Material(shared);
                owned = true;
                return shared;
            }
            set { shared = value; owned = false; }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        // The state is "Attack" while the bool "attack" is set.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(GetBool("attack") ? "Attack" : "Idle");
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public int pixelWidth = 320, pixelHeight = 240;

        // Orthographic: the screen's centre is the camera's position, one pixel one world unit.
        public Vector3 ScreenToWorldPoint(Vector3 position)
            => transform.position + new Vector3(position.x - pixelWidth / 2f, position.y - pixelHeight / 2f, position.z);
    }

    public class Collider2D : Behaviour
    {
        [NonSerialized] internal int born;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position + offset, b = other.transform.position + other.offset;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Plays in unscaled time; isPlaying holds for the clip's length.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        double until;

        public bool isPlaying => Host.unscaledNow < until;
        public void Play() => until = clip == null ? until : Host.unscaledNow + clip.length;
        public void PlayOneShot(AudioClip clip) => until = Math.Max(until, Host.unscaledNow + clip.length);

        internal override void OnWake()
        {
            if (playOnAwake && enabled) Play();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
