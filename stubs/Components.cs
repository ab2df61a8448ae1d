// Stand-in for the Unity engine (UnityEngine): the built-in components that the scripts use. Nothing
// is rendered, played or simulated: an animator keeps its parameters, audio and particles keep whether
// they play, a rigidbody keeps its velocity, and colliders are boxes that the physics queries test.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0f;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// A force over one fixed step of 0.02 s.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f / mass;
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool enabled = true;

        /// <summary>
        /// An axis-aligned box of the given size at the position, ignoring rotation and scale,
        /// unlike Unity's world-space bounds.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Disabled colliders still count here, unlike Unity, whose physics queries skip them.
        /// </summary>
        static IEnumerable<Collider> Colliders(int layerMask) => Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
            .SelectMany(o => o.components.OfType<Collider>());

        public static bool Linecast(Vector3 start, Vector3 end) => Linecast(start, end, out _);

        /// <summary>
        /// The first box that the segment enters; a box holding the start is not hit, as in Unity.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var collider in Colliders(~0))
            {
                var box = collider.bounds;
                float enter = 0f, exit = 1f;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float s = Axis(start, axis), d = Axis(end, axis) - s, lo = Axis(box.min, axis), hi = Axis(box.max, axis);
                    inside &= s >= lo && s <= hi;
                    if (Math.Abs(d) < 1e-7f)
                    {
                        if (s < lo || s > hi) exit = -1f;
                        continue;
                    }
                    float t1 = (lo - s) / d, t2 = (hi - s) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { point = Vector3.LerpUnclamped(start, end, enter), collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        /// <summary>
        /// The colliders in the layer mask whose box comes within radius of the position.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) => Colliders(layerMask).Where(c =>
        {
            var box = c.bounds;
            var nearest = new Vector3(Mathf.Clamp(position.x, box.min.x, box.max.x), Mathf.Clamp(position.y, box.min.y, box.max.y), Mathf.Clamp(position.z, box.min.z, box.max.z));
            return (nearest - position).sqrMagnitude <= radius * radius;
        }).ToArray();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Canvas : Behaviour
    {
    }
}
