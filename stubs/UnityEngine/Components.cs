// Stand-ins for Unity's built-in components: Camera, Renderer, Collider, Animation, AudioSource and
// AudioListener. No rendering, physics, audio or animation curves: they keep their settings.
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

    /// <summary>Clips are art and are blank here: they have no length, so nothing stays playing.</summary>
    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public bool Play() { return false; }
        public bool Play(string animation) { return false; }
        public bool IsPlaying(string name) { return false; }
        public void Blend(string animation, float targetWeight, float fadeLength) { }
        public void Stop(string name) { }
    }

    public sealed class AnimationState
    {
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get { return 0f; } }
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
