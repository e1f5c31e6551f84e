// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): game objects, components and the
// engine's own component types, with the members the game scripts, the example and the tests use.
// Nothing is rendered and no physics is simulated; Engine (Engine.cs) runs the frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objectName;

        /// <summary>A component's name is its game object's.</summary>
        public string name
        {
            get => this is Component c ? c.gameObject.name : objectName;
            set => objectName = value;
        }

        public int GetInstanceID() => id;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original);

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.pendingDestroys.Add(obj);

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, live;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
            Engine.Refresh(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            self = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (live && c is MonoBehaviour mb) Engine.Wake(mb);
            return c;
        }

        /// <summary>Calls the method of that name on every MonoBehaviour here.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A script with no method of that name is skipped silently, while Unity's SendMessage,
            // which requires a receiver by default, logs an error when no script takes the
            // message.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>This object first, then its children depth first; active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children) Collect(child, found);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awake && gameObject.live)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate });

        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == (object)this);

        public void CancelInvoke(string methodName) =>
            Engine.timers.RemoveAll(t => t.owner == (object)this && t.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName, object value) =>
            StartCoroutine((IEnumerator)Engine.Call(this, methodName, value));

        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == (object)this);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal long wakeFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        /// <summary>Keeps the world pose.</summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentTransform is not null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p is not null) p.children.Add(this);
            position = pos;
            localRotation = p == null ? rot : Quaternion.Inverse(p.rotation) * rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            Engine.Refresh(gameObject);
        }

        /// <summary>A direct child by name.</summary>
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color color) => colors[name] = color;
        public Color GetColor(string name) => colors[name];
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// The line always has two positions and the count cannot be changed, whereas Unity's
        /// positionCount can be set; an index past 1 throws here.
        /// </summary>
        Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public float startLifetime;

        /// <summary>
        /// Play only sets a flag and makes no particles. isPlaying stays true until Stop, while
        /// Unity's turns false once a non-looping system has finished.
        /// </summary>
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>Forces change velocities; nothing moves bodies (no physics simulation).</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public float mass = 1;
        public Vector3 velocity, angularVelocity;

        Vector3 Change(Vector3 v, ForceMode mode) => mode switch
        {
            ForceMode.Force => v * Time.deltaTime / mass,
            ForceMode.Acceleration => v * Time.deltaTime,
            ForceMode.Impulse => v / mass,
            _ => v,
        };

        public void AddForce(Vector3 force, ForceMode mode) => velocity += Change(force, mode);
        /// <summary>
        /// In Force and Impulse modes the world-space torque is divided by the mass, as a force
        /// would be, whereas Unity applies torque through the body's inertia tensor.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) =>
            angularVelocity += Change(transform.rotation * torque, mode);
    }

    public class Collider : Component
    {
        public bool isTrigger, enabled = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;

        /// <summary>For the host part, which delivers collisions.</summary>
        public Collision(Collider collider, Vector3 point)
        {
            this.collider = collider;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    public class AudioClip : Object { }

    /// <summary>No sound device: playing does nothing.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
