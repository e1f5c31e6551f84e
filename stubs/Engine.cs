// Stand-in for the Unity engine's player loop, the host's part: it wakes objects, advances time in
// frames, calls the scripts' messages by name as Unity does, copies objects for Instantiate and
// clears the scene between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds per frame.</summary>
        public const float FrameTime = 0.02f;

        internal sealed class Timer
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        internal static long frame;
        internal static double now;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const double Epsilon = 1e-6;

        /// <summary>Advances time by whole frames.</summary>
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Advances time by about this many seconds, in frames.</summary>
        public static void Seconds(float seconds) => Frames((int)Math.Round(seconds / FrameTime));

        static void Frame()
        {
            frame++;
            now = frame * (double)FrameTime;
            foreach (Timer t in timers.OrderBy(t => t.due).ToList())
            {
                if (!timers.Contains(t) || t.due > now + Epsilon) continue;
                if (t.rate > 0) t.due += t.rate;
                else timers.Remove(t);
                Call(t.owner, t.method);
            }
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in Running()) if (mb.started) Call(mb, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && frame >= c.wakeFrame && now + Epsilon >= c.wakeAt) Step(c);
            DG.Tweening.DOTween.Tick(FrameTime);
            foreach (MonoBehaviour mb in Running()) if (mb.started) Call(mb, "LateUpdate");
            List<Object> doomed = pendingDestroys.ToList();
            pendingDestroys.Clear();
            foreach (Object o in doomed) DestroyNow(o);
        }

        static List<MonoBehaviour> Running() =>
            objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(mb => mb.awake && mb.enabled).ToList();

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.wakeFrame = frame + 1;
            // Only WaitForSeconds delays by time, and it counts on this frame clock. Any other
            // yielded value, including null, another IEnumerator or a Coroutine, resumes on the
            // next frame. Unity instead runs a yielded IEnumerator as a nested coroutine and waits
            // until it finishes.
            c.wakeAt = c.routine.Current is WaitForSeconds w ? now + w.seconds : now;
        }

        /// <summary>Wakes and enables, or disables, the object and its children after a change.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            bool active = go.activeInHierarchy;
            if (active != go.live)
            {
                go.live = active;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active) Wake(mb);
                    else
                    {
                        if (mb.awake && mb.enabled) Call(mb, "OnDisable");
                        coroutines.RemoveAll(c => c.owner == (object)mb);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awake)
            {
                mb.awake = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.live) Call(mb, "OnEnable");
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (obj is Component c && c is not Transform)
            {
                Unload(c);
                c.gameObject.components.Remove(c);
                return;
            }
            go ??= ((Transform)obj).gameObject;
            foreach (Component part in go.components.ToList()) Unload(part);
            go.destroyed = true;
            go.live = false;
            objects.Remove(go);
            List<Transform> children = go.transform.children.ToList();
            if (go.transform.parent is Transform p) p.children.Remove(go.transform);
            foreach (Transform child in children) DestroyNow(child.gameObject);
        }

        static void Unload(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awake && mb.enabled && mb.gameObject.live) Call(mb, "OnDisable");
                if (mb.awake) Call(mb, "OnDestroy");
                timers.RemoveAll(t => t.owner == (object)mb);
                coroutines.RemoveAll(r => r.owner == (object)mb);
            }
            c.destroyed = true;
        }

        /// <summary>Calls a message by name, with or without its one argument; absent ones are skipped.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name, 1);
            object[] args = { arg };
            if (m == null || arg == null && m.GetParameters()[0].ParameterType.IsValueType)
            {
                m = Find(mb.GetType(), name, 0);
                args = null;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                // A message that throws here leaves the rest of the frame undone and reaches the
                // caller of Frames with its own stack trace, whereas Unity logs the exception and
                // goes on calling the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>Instantiate: copies the hierarchy; references inside it point at the copies.</summary>
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && c is not Transform) CopyFields(c, (Component)pair.Value, map);
            copy.self = source.self;
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => c is not Transform))
            {
                Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.gameObject = copy;
                copy.components.Add(d);
                map[c] = d;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
                childCopy.self = child.gameObject.self;
            }
            return copy;
        }

        /// <summary>The engine's own components keep all their state; scripts keep their public fields.</summary>
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                // Script fields that are not public keep their constructor defaults, even where
                // Unity would copy them for SerializeField. A field that holds an instance of an
                // ordinary class is shared with the original, while Unity's serialization gives
                // the copy its own instance of a serializable class.
                BindingFlags flags = BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public;
                if (t.Assembly == engine) flags |= BindingFlags.NonPublic;
                foreach (FieldInfo f in t.GetFields(flags))
                    f.SetValue(copy, Map(f.GetValue(source), map));
            }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Map(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    IList copyList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copyList.Add(Map(item, map));
                    return copyList;
                default:
                    return value;
            }
        }

        /// <summary>Sends OnApplicationQuit, then destroys every object, as a quitting player does.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Running()) Call(mb, "OnApplicationQuit");
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
        }

        /// <summary>Drops the whole scene without messages: objects, timers, tweens, time and the Photon room.</summary>
        public static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            timers.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            frame = 0;
            now = 0;
            DG.Tweening.DOTween.Clear();
            PhotonNetwork.Clear();
            Heyzap.HZIncentivizedAd.Clear();
        }
    }
}
