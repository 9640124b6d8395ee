/*
 * Unity engine stand-in: cameras, physics ray casts, animator, audio and particles. Plain: nothing
 * is drawn or heard, each part keeps what it is told and does the sums the game relies on.
 */
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        public float nearClipPlane = 0.3f;
        public int cullingMask = -1;
        public float orthographicSize = 5f;
        public float depth;
        public RenderTexture targetTexture;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.LiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.isActiveAndEnabled); }
        }

        public void ResetFieldOfView() { fieldOfView = 60f; }

        /// <summary>No renderer here: the target texture stays as it is.</summary>
        public void Render() { }

        /// <summary>
        /// The ray starts at the camera's own position here, unlike Unity, where it starts on the
        /// near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (position.x / Screen.width * 2f - 1f) * tan * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2f - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    #region Physics

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.LayerNames, layerName); }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;

        /// <summary>Distance along the ray to this collider, or a negative number for a miss.</summary>
        internal abstract float Cast(Ray ray);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override float Cast(Ray ray)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            Vector3 toCentre = transform.TransformPoint(center) - ray.origin;
            float along = Vector3.Dot(toCentre, ray.direction);
            float miss = toCentre.sqrMagnitude - along * along;
            if (miss > r * r) return -1f;
            float half = Mathf.Sqrt(r * r - miss);
            // A ray that starts inside the sphere hits at its exit point here, unlike Unity, whose
            // ray casts do not report a collider the ray starts inside.
            return along - half >= 0f ? along - half : along + half;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>Slab test in the box's own space.</summary>
        internal override float Cast(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float near = float.MinValue, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float dir = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float half = (axis == 0 ? size.x : axis == 1 ? size.y : size.z) * 0.5f;
                if (Mathf.Abs(dir) < 1e-8f)
                {
                    if (Mathf.Abs(origin) > half) return -1f;
                    continue;
                }
                float t1 = (-half - origin) / dir, t2 = (half - origin) / dir;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            if (near > far || far < 0f) return -1f;
            // A ray that starts inside the box likewise hits where it leaves, which Unity would
            // not report.
            return near >= 0f ? near : far;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider on the mask's layers.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float distance = c.Cast(ray);
                if (distance >= 0f && distance <= maxDistance && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = distance, collider = c, point = ray.GetPoint(distance) };
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    #endregion

    #region Animation, audio, particles

    public class AnimatorControllerParameter
    {
        public string name;
    }

    public struct AnimatorStateInfo
    {
        internal string Name;
        public float normalizedTime;

        public bool IsName(string name) { return Name == name; }
    }

    /// <summary>
    /// Bool parameters only: the current state is the one whose bool is set (else Idle), and its
    /// normalized time grows with game time times speed over a one-second clip.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
        private readonly System.Collections.Generic.Dictionary<string, bool> _bools = new System.Collections.Generic.Dictionary<string, bool>();
        private string _state = "Idle";
        private float _time;

        public void SetBool(string name, bool value) { _bools[name] = value; }

        public bool GetBool(string name) { return _bools.TryGetValue(name, out bool value) && value; }

        private string State { get { return parameters.Select(p => p.name).FirstOrDefault(GetBool) ?? "Idle"; } }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { Name = State, normalizedTime = State == _state ? _time : 0f };
        }

        /// <summary>
        /// Always false here, since the state switches at once, unlike Unity, which returns true
        /// while a layer blends between states.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }

        private void Update()
        {
            if (State != _state) { _state = State; _time = 0f; }
            else _time += Time.deltaTime * speed;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>The clip last played.</summary>
        public AudioClip Played;

        /// <summary>
        /// Only records the clip and nothing is heard, unlike Unity, which plays it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Played = clip; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        /// <summary>
        /// isPlaying then stays true here, unlike Unity, where it turns false once a non-looping
        /// system has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    #endregion
}
