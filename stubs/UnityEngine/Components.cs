// Stand-in for the Unity engine (UnityEngine): camera, renderers, animator, sound, particles and 2D physics.
// Plain: these keep their state (what plays, what is shown); nothing is drawn or heard, and 2D physics is
// a point test for raycasts plus velocity and gravity. Contacts are reported by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite has a fixed 100 by 100 rect and one-unit bounds, while Unity takes both
        /// from the sprite's texture and import settings.
        /// </summary>
        public Rect rect => new Rect(0, 0, 100, 100);
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
        internal static Sprite Blank(string name) => new Sprite { name = name };
    }
    public class Texture : Object { public int width => 100; public int height => 100; }
    public class Texture2D : Texture { }
    public class Material : Object { public Color color { get; set; } = Color.white; }
    /// <summary>
    /// Every clip lasts one second here, while Unity gives the clip's real length.
    /// </summary>
    public class AudioClip : Object { public float length => 1f; }
    public class RuntimeAnimatorController : Object { }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size / 2;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
    }

    public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

    /// <summary>The view: screen and world share x and y, so the host's pointer is in world units; a screen
    /// point's z is its distance in front of the camera.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public Color backgroundColor { get; set; }
        public float aspect => (float)Screen.width / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x, p.y, p.z + transform.position.z);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x, p.y, p.z - transform.position.z);
        public Vector3 ViewportToWorldPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
        public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Material material { get; set; } = new Material();
        /// <summary>
        /// A box at the position sized by world scale, not the bounds of the drawn sprite or mesh
        /// as in Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        /// <summary>
        /// Unlike Unity, no camera is checked: an enabled renderer on an active object counts as
        /// visible.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public int positionCount
        {
            get => points.Count;
            set { while (points.Count < value) points.Add(Vector3.zero); if (points.Count > value) points.RemoveRange(value, points.Count - value); }
        }
        public int numPositions { get => positionCount; set => positionCount = value; }
        public void SetVertexCount(int count) => positionCount = count;
        public void SetPosition(int index, Vector3 p) => points[index] = p;
        public Vector3 GetPosition(int index) => points[index];
        public void SetPositions(Vector3[] ps) { positionCount = ps.Length; for (int i = 0; i < ps.Length; i++) points[i] = ps[i]; }
        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    /// <summary>Plays nothing; records the state it was told to play and its parameters.</summary>
    public class Animator : Behaviour
    {
        internal string state { get; private set; }
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
        /// <summary>
        /// Also records the trigger's name as the current state, so IsName matches it, whereas
        /// Unity triggers only feed transitions.
        /// </summary>
        public void SetTrigger(string n) { parameters[n] = true; state = n; }
        public void ResetTrigger(string n) => parameters.Remove(n);
        public void SetBool(string n, bool v) => parameters[n] = v;
        public void SetInteger(string n, int v) => parameters[n] = v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public bool GetBool(string n) => parameters.TryGetValue(n, out var v) && v is bool b && b;
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) && v is int i ? i : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { name = state };
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string n) => name == n;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() => isPlaying = true;
        public bool Play(string n) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Makes no sound; a played clip counts as playing until it is stopped.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool playOnAwake { get; set; }
        public bool isPlaying => playing && gameObject.activeInHierarchy && enabled;
        public void Play() => playing = true;
        public void Play(ulong delay) => playing = true;
        /// <summary>
        /// Unlike Unity, PlayOneShot replaces clip with the one-shot clip.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { clip = c; playing = true; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void UnPause() => playing = true;
    }

    /// <summary>Draws nothing; records whether it plays and how many particles it emitted.</summary>
    public class ParticleSystem : Component
    {
        bool playing;
        internal int emitted { get; private set; }
        public bool isPlaying => playing && gameObject.activeInHierarchy;
        public bool isStopped => !playing;
        public bool isPaused { get; private set; }
        public int particleCount => playing ? emitted : 0;
        public void Play() { playing = true; isPaused = false; }
        public void Play(bool withChildren) => Play();
        public void Stop() => playing = false;
        public void Stop(bool withChildren) => Stop();
        public void Pause() { isPaused = true; playing = false; }
        public void Clear() => emitted = 0;
        public void Emit(int count) { emitted += count; playing = true; }
        /// <summary>
        /// A fresh struct each call, so a loop that is set is lost, whereas in Unity the module
        /// writes through to the system.
        /// </summary>
        public MainModule main => new MainModule();
        public struct MainModule { public bool loop { get; set; } public float duration => 1; }
    }

    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum RigidbodyConstraints2D { None, FreezePositionX, FreezePositionY, FreezeRotation = 4, FreezeAll = 7 }

    /// <summary>Keeps velocity; gravity and velocity move the body each frame. No collision solving.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;
        public RigidbodyConstraints2D constraints { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = value; }
        Vector2 force;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass; else this.force += force;
        }
        public void MovePosition(Vector2 p) => position = p;
        public void Sleep() { velocity = Vector2.zero; angularVelocity = 0; }
        public void WakeUp() { }

        internal void Step(float dt)
        {
            var f = force;
            force = Vector2.zero;
            if (!simulated || bodyType == RigidbodyType2D.Static || !gameObject.activeInHierarchy) return;
            // Drag, constraints and collisions play no part in the motion, unlike Unity.
            if (bodyType == RigidbodyType2D.Dynamic) velocity += Physics2D.gravity * gravityScale * dt + f / mass * dt;
            var p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
            if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
        internal virtual bool Contains(Vector2 p) => false;
        public bool OverlapPoint(Vector2 p) => Contains(p);
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override bool Contains(Vector2 p)
        {
            var c = (Vector2)transform.position + offset;
            var s = Vector3.Scale(size, transform.lossyScale);
            return Math.Abs(p.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(s.y) / 2;
        }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override bool Contains(Vector2 p) =>
            Vector2.Distance(p, (Vector2)transform.position + offset) <= radius * Math.Abs(transform.lossyScale.x);
    }
    /// <summary>
    /// Capsule and polygon shapes are tested as boxes of size, and the box test ignores the
    /// object's rotation.
    /// </summary>
    public class CapsuleCollider2D : BoxCollider2D { }
    public class PolygonCollider2D : BoxCollider2D { }
    /// <summary>
    /// The base point test returns false, so an edge collider is never hit by a raycast here.
    /// </summary>
    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public Collider2D otherCollider { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Vector2 point { get; internal set; }
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }

    /// <summary>Raycasts with a zero direction are a point test over the active colliders, topmost first.</summary>
    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        /// <summary>
        /// direction is not used at all, so even a nonzero ray finds only colliders containing its
        /// origin, whereas Unity casts along the ray; the distance overloads ignore distance too.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => RaycastAll(origin, direction).FirstOrDefault();
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction);
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) =>
            Engine.AllObjects().Where(g => g.activeInHierarchy).Reverse()
                .SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && !c.destroyed && c.Contains(origin))
                .Select(c => new RaycastHit2D { collider = c, point = origin }).ToArray();
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) => RaycastAll(origin, direction);
        public static Collider2D OverlapPoint(Vector2 p) => Raycast(p, Vector2.zero).collider;

        internal static void Simulate(float dt)
        {
            if (dt <= 0) return;
            // Bodies move once per frame by the frame's delta time, not at Unity's fixed time
            // step.
            foreach (var rb in Engine.AllObjects().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList()) rb.Step(dt);
        }
    }
}
