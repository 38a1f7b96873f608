// Stand-ins for Unity's built-in components: Camera, Renderer, Collider, Animation, AudioSource and
// AudioListener. No rendering, physics, audio or animation curves: they keep their settings; an
// Animation plays the clips that the clip data lists, with their events.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { return Engine.MainCamera(); } }

        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask = -1;
        public CameraClearFlags clearFlags { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        public float pixelWidth { get { return Screen.width * rect.width; } }
        float pixelHeight { get { return Screen.height * rect.height; } }

        /// <summary>Viewport (0..1) to world: exact for orthographic cameras, by the field of view otherwise.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographic ? orthographicSize : position.z * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
            float halfWidth = halfHeight * pixelWidth / pixelHeight;
            Vector3 local = new Vector3((position.x - 0.5f) * 2 * halfWidth, (position.y - 0.5f) * 2 * halfHeight, position.z);
            return transform.position + Transform.RotateVector(transform.rotation, local);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        /// <summary>The ray from the camera through that screen point, along the camera's forward axis.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(position), transform.forward);
        }

        public void Render() { }
    }

    /// <summary>A renderer always has a material; material is this renderer's own copy of the shared one, as in Unity.</summary>
    public class Renderer : Component
    {
        Material shared;
        Material own;

        public bool enabled { get; set; } = true;
        public bool useLightProbes { get; set; }

        public Material sharedMaterial
        {
            get { return shared ?? (shared = new Material()); }
            set { shared = value; own = null; }
        }

        public Material material
        {
            get { return own ?? (own = (Material)Object.Instantiate(sharedMaterial)); }
            set { own = value; }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Plays one clip at a time for its length (times its state's speed, in scaled game time); Play
    /// stops the clip that was playing, and a clip that ends or is stopped goes back to its start. At
    /// each event's time the event's method is called on this object's scripts, as Unity does (one
    /// that returns an IEnumerator runs as a coroutine). A blank clip doesn't play.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        static readonly List<Animation> playing = new List<Animation>();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState current;

        /// <summary>The default clip, which Play() plays (prefab data names it).</summary>
        public AnimationClip clip;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState(new AnimationClip { name = name });
                return s;
            }
        }

        /// <summary>The clip, played under that name from now on.</summary>
        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(clip); }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (current != null && current != s) current.time = 0;
            current = s.length > 0 ? s : null;
            if (current != null && !playing.Contains(this)) playing.Add(this);
            return current != null;
        }

        public bool IsPlaying(string name) { return current != null && current == this[name]; }
        public void Blend(string animation, float targetWeight, float fadeLength) { }

        public void Stop(string name)
        {
            this[name].time = 0;
            if (IsPlaying(name)) current = null;
        }

        /// <summary>Each frame: every playing clip moves on by the frame's time and fires the events it passes.</summary>
        internal static void Advance()
        {
            foreach (Animation a in playing.ToArray())
            {
                if (!a.IsAlive() || a.current == null) playing.Remove(a);
                else if (a.enabled && a.gameObject.activeInHierarchy) a.Advance(a.current);
            }
        }

        void Advance(AnimationState s)
        {
            float from = s.time;
            s.time += Time.deltaTime * s.speed;
            bool ended = s.time >= s.length;
            foreach ((float time, string method) e in s.clip.events)
            {
                if (e.time < from || (e.time >= s.time && !ended)) continue;
                Fire(e.method);
                if (current != s) return;
            }
            if (ended)
            {
                s.time = 0;
                current = null;
            }
        }

        void Fire(string method)
        {
            bool received = false;
            foreach (Component c in gameObject.components.ToArray())
            {
                if (!(c is MonoBehaviour m) || !m.IsAlive() || Engine.FindMethod(m.GetType(), method) == null) continue;
                received = true;
                if (Engine.Send(m, method) is System.Collections.IEnumerator routine) m.StartCoroutine(routine);
            }
            if (!received) Debug.LogError("AnimationEvent '" + method + "' on clip '" + current.clip.name + "' has no receiver!");
        }
    }

    public sealed class AnimationState
    {
        internal readonly AnimationClip clip;

        internal AnimationState(AnimationClip clip) { this.clip = clip; }

        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get { return clip.length; } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public void Play() { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
