// Stand-in for the Unity engine (not Unity's code): plain physics (colliders are spheres, nothing
// detects contacts: the host delivers them), a walkable NavMesh, and state-only components and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual float Radius { get { return 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius; } }
    }

    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public float distance;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    /// <summary>A contact as the host delivers it to OnCollisionEnter.</summary>
    public class Collision
    {
        public ContactPoint[] contacts;
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders()
        {
            foreach (GameObject go in EngineHost.world.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled && !col.destroyed) yield return col;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Colliders())
                if (Vector3.Distance(c.transform.position, position) <= radius + c.Radius) found.Add(c);
            return found.ToArray();
        }

        // The nearest collider the segment enters; one that holds the start is passed over.
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float length = Vector3.Distance(start, end), best = float.MaxValue;
            if (length == 0f) return false;
            Vector3 dir = (end - start) / length;
            foreach (Collider c in Colliders())
            {
                Vector3 oc = start - c.transform.position;
                float b = Vector3.Dot(oc, dir), cc = Vector3.Dot(oc, oc) - c.Radius * c.Radius, disc = b * b - cc;
                if (cc <= 0f || disc < 0f) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0f && t <= length && t < best) best = t;
            }
            if (best == float.MaxValue) return false;
            hitInfo.distance = best;
            return true;
        }

        /// <summary>
        /// IgnoreCollision does nothing in this stub, since nothing here detects contacts; Unity
        /// stops its physics from reporting and resolving collisions between the two colliders.
        /// </summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }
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
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true, freezeRotation;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// AddForce changes velocity at once by force × fixedDeltaTime / mass, so with mass 2 and
        /// fixedDeltaTime 0.02 a force of 10 adds 0.1; Unity gathers the force and applies it
        /// during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime / mass; }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public class NavMeshPath
    {
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
    }

    /// <summary>The world is walkable: every point samples to itself and every path is complete.</summary>
    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public bool isStopped;

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
    }

    /// <summary>Parameters only: bools, floats and triggers (a trigger reads as a bool).</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, float> parameters;

        Dictionary<string, float> Parameters { get { return parameters ?? (parameters = new Dictionary<string, float>()); } }
        internal override void ResetState() { base.ResetState(); parameters = null; }

        public void SetBool(string name, bool value) { Parameters[name] = value ? 1f : 0f; }
        public bool GetBool(string name) { return GetFloat(name) != 0f; }
        public void SetFloat(string name, float value) { Parameters[name] = value; }
        public float GetFloat(string name) { return Parameters.TryGetValue(name, out float v) ? v : 0f; }
        /// <summary>
        /// A trigger set here stays set until ResetTrigger or Rebind clears it; in Unity, a
        /// transition that uses the trigger resets it.
        /// </summary>
        public void SetTrigger(string name) { SetBool(name, true); }
        public void ResetTrigger(string name) { SetBool(name, false); }
        public void Rebind() { Parameters.Clear(); }
    }

    /// <summary>No sound: it remembers what it played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        public AudioClip lastPlayed;

        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void PlayOneShot(AudioClip shot) { lastPlayed = shot; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public class MeshRenderer : Component
    {
        Material[] own;
        /// <summary>
        /// The getter returns the stored array itself, made once with one new Material; Unity
        /// returns a new array of instanced materials on each read.
        /// </summary>
        public Material[] materials { get { return own ?? (own = new[] { new Material() }); } set { own = value; } }
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class AudioClip : Object { }

    public class Texture : Object { }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount = 1f;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float size;
    }
}
