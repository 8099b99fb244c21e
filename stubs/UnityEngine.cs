// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events), not Unity itself:
// only the members that the game's scripts, the example and the tests call, and PlayerLoop, the
// host's side, which plays frames. Nothing is rendered and nothing is simulated: a Rigidbody only
// keeps the velocity that the forces and torques add to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Degrees about z, then x, then y, as in Unity.</summary>
        public static Quaternion Euler(float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        static Quaternion Turn(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }

        static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

        /// <summary>The angle in degrees that turns a into b.</summary>
        public static float Angle(Quaternion a, Quaternion b) => (float)(Math.Acos(Math.Min(Math.Abs(Dot(a, b)), 1f)) * 360 / Math.PI);

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float dot = Dot(a, b);
            if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
            double angle = Math.Acos(Math.Min(dot, 1f)), sin = Math.Sin(angle);
            if (sin < 1e-6) return b;
            float wa = (float)(Math.Sin((1 - t) * angle) / sin), wb = (float)(Math.Sin(t * angle) / sin);
            return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
        }
    }

    /// <summary>Frames are a fixed 1/60 s long.</summary>
    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime => 1f / 60;
        public static float time => frameCount * deltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class GameObject
    {
        public string name;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag not defined
        /// in the project is set.
        /// </summary>
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Public List and UnityEvent fields start empty, as Unity's loader leaves them; then Awake runs.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            foreach (var field in typeof(T).GetFields())
            {
                var type = field.FieldType;
                if (field.GetValue(component) == null && (type == typeof(UnityEvent) || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                    field.SetValue(component, Activator.CreateInstance(type));
            }
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        /// <summary>Reaches every MonoBehaviour on the object, enabled or not, as trigger contacts do.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Send(methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; PlayerLoop resumes it, even while this is disabled.</summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Start(routine);

        internal void Send(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A missing method is skipped silently here, whereas Unity's SendMessage logs an error
            // when nothing receives it.
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Each transform keeps its own world position and rotation. Moving or turning a parent
        /// leaves its children where they are, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            value?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers);
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, angularVelocity;

        /// <summary>A force along the body's own axes for one frame, on a mass of 1.</summary>
        public void AddRelativeForce(Vector3 force) => velocity += transform.rotation * force * Time.deltaTime;
        /// <summary>
        /// Forces and torques still add up on a kinematic body here, whereas Unity ignores them.
        /// </summary>
        public void AddRelativeTorque(float x, float y, float z) => angularVelocity += transform.rotation * new Vector3(x, y, z) * Time.deltaTime;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state names of the controller, which the scene gives.</summary>
        public List<string> states = new List<string>();

        public string state { get; private set; }

        /// <summary>A state that the controller lacks changes nothing.</summary>
        public void Play(string stateName)
        {
            if (states.Contains(stateName)) state = stateName;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Counts as playing from the start whatever its settings, whereas in Unity that depends on
        /// play on awake.
        /// </summary>
        public bool isPlaying { get; private set; } = true;

        public void Stop() => isPlaying = false;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    /// <summary>The host's side: plays frames over the objects made so far.</summary>
    public static class PlayerLoop
    {
        class Routine
        {
            public IEnumerator steps;
            public float resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();

        /// <summary>Forgets every object, coroutine and button, and sets the clock back to 0.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.buttons.Clear();
            Time.frameCount = 0;
        }

        /// <summary>
        /// Each frame: Start once, then Update, on each enabled behaviour of each active object; then
        /// every coroutine whose wait is over resumes.
        /// </summary>
        public static void Play(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                Time.frameCount++;
                var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
                foreach (var behaviour in live.Where(b => b.enabled && !b.started).ToList())
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                foreach (var behaviour in live)
                    if (behaviour.enabled && behaviour.started)
                        behaviour.Send("Update");
                // Coroutines resume here even after their object is deactivated, unlike Unity,
                // which stops them then.
                foreach (var routine in routines.ToList())
                    if (routine.resumeAt <= Time.time + 1e-4f && !Advance(routine))
                        routines.Remove(routine);
            }
        }

        internal static void Start(IEnumerator steps)
        {
            var routine = new Routine { steps = steps };
            if (Advance(routine)) routines.Add(routine);
        }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        static bool Advance(Routine routine)
        {
            if (!routine.steps.MoveNext()) return false;
            routine.resumeAt = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? Time.deltaTime);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}
