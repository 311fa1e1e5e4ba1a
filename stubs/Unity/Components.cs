// Stands in for Unity's built-in components and assets, without simulation: Animator (parameters kept, triggers counted),
// StateMachineBehaviour, AudioSource/AudioClip (a clip plays for its length in the host's unscaled time), Camera,
// Rigidbody (fields; AddForce changes velocity), Collider kinds, Collision, Renderer kinds, Material, Texture/Texture2D, Sprite.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public struct AnimatorStateInfo { }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] readonly Dictionary<string, int> triggers = new Dictionary<string, int>();
        [NonSerialized] public string lastTrigger;   // host: the last trigger set
        public float speed = 1f;
        public bool applyRootMotion;

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetTrigger(string name) { parameters[name] = true; triggers[name] = GetTriggerCount(name) + 1; lastTrigger = name; }
        public int GetTriggerCount(string name) => triggers.TryGetValue(name, out var n) ? n : 0; // host: how often SetTrigger(name) was called
        /// <summary>
        /// IK goals are ignored; Unity moves the limb toward them in the IK pass.
        /// </summary>
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { nameField = name; this.length = length; } // host-made clip
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        [NonSerialized] double start = double.NaN;

        // Playing from Play() (or the end of PlayDelayed's delay) for the clip's length in the host's unscaled time, while enabled and active.
        public bool isPlaying => live && !double.IsNaN(start) && !(clip is null) && (loop || Time.unscaledTimeD < start + clip.length);
        public void Play() { if (live) start = Time.unscaledTimeD; }
        public void PlayDelayed(float delay) { if (live) start = Time.unscaledTimeD + delay; }
        public void Stop() { start = double.NaN; }
        internal override void OnEnableInternal() { if (playOnAwake && !(clip is null)) Play(); }
        internal override void OnDisableInternal() => Stop();
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The first enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                var all = Engine.FindAll(typeof(Camera), false).Cast<Camera>().Where(c => c.live).ToList();
                // The fallback to an untagged camera differs from Unity, where main is null unless
                // an enabled camera is tagged "MainCamera".
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }

        // Perspective projection onto Screen.width x Screen.height (z = distance along the view direction).
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = l.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (Math.Abs(h) < 1e-9f) h = 1e-9f;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((0.5f + l.x / (2f * h * aspect)) * Screen.width, (0.5f + l.y / (2f * h)) * Screen.height, l.z);
        }
    }

    public class Rigidbody : Component
    {
        Vector3 v, av;
        [NonSerialized] bool sleeping;
        public float mass = 1f, drag;
        public bool useGravity = true, isKinematic;

        public Vector3 velocity { get => v; set { v = value; sleeping = false; } }
        public Vector3 angularVelocity { get => av; set { av = value; sleeping = false; } }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            // Velocity changes at once; Unity applies the force during the next physics step, so
            // velocity read right after AddForce is unchanged there.
            velocity += mode == ForceMode.Force ? force / mass * Time.fixedDeltaTime
                : mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime
                : mode == ForceMode.Impulse ? force / mass : force;
        }
        // No simulation: a body sleeps only after Sleep() (host: "the ball has stopped"), until woken (velocity set, force added).
        public void Sleep() { v = av = Vector3.zero; sleeping = true; }
        public bool IsSleeping() => sleeping;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class MeshCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => gameObject?.transform;
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public Material() { }
        public Material(Material source) { nameField = source.nameField; mainTexture = source.mainTexture; color = source.color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        [NonSerialized] bool instanced;
        // .material gives this renderer its own copy of the shared material on first use, as in Unity.
        public Material material
        {
            get { if (!instanced) { shared = shared is null ? new Material() : new Material(shared); instanced = true; } return shared; }
            set { shared = value; instanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        protected Texture() { }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // Reads the size of a PNG; anything else fails (the texture becomes Unity's 8x8 error image).
        public bool LoadImage(byte[] bytes)
        {
            // Only the size is read; Unity also decodes JPG data, which fails here.
            bool png = bytes != null && bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
            if (!png) { width = height = 8; return false; }
            width = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
            height = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
            return true;
        }
    }

    public class Sprite : Object { }
}
