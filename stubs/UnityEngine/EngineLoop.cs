// Stand-in for the Unity engine's player loop: the scene's objects, the messages sent to
// MonoBehaviours (found by reflection, private and inherited ones too, the most derived of a
// name), activation, Instantiate, deferred Destroy, coroutines and the frame: FixedUpdate,
// physics, Update, coroutines, LateUpdate, then destroys. The start program builds the scene,
// calls LoadScene and then Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> PendingStart = new List<MonoBehaviour>();
        private static readonly List<Object> PendingDestroy = new List<Object>();
        private static readonly List<Routine> Routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        public static bool SceneLoaded { get; private set; }
        public static bool QuitRequested { get; internal set; }

        // Exceptions thrown by messages: logged, and the loop goes on, as in the engine.
        public static int ExceptionCount { get; private set; }

        #region scene

        internal static void Created(GameObject go) { Roots.Add(go); }

        internal static void Reparented(Transform t, Transform oldParent)
        {
            if (ReferenceEquals(oldParent, null)) Roots.Remove(t.go);
            if (ReferenceEquals(t.parentTransform, null) && !t.go.isDestroyed) Roots.Add(t.go);
        }

        private static bool InScene(GameObject go) { return !go.isPrefab && !go.isDestroyed; }

        private static bool Live(GameObject go) { return SceneLoaded && InScene(go) && go.activeInHierarchy; }

        // Takes a built hierarchy out of the scene: it gets no messages and is not found, and
        // Instantiate copies it into the scene.
        public static void MakePrefab(GameObject go)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.go.isPrefab = true;
            Roots.Remove(go);
        }

        // Every object of the scene, parents before children, in the order they were made.
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var root in Roots.ToList())
            {
                foreach (var t in Walk(root.transform)) yield return t.go;
            }
        }

        private static IEnumerable<Transform> Walk(Transform t)
        {
            yield return t;
            foreach (var child in t.children.ToList())
            {
                foreach (var c in Walk(child)) yield return c;
            }
        }

        // The active objects of the scene, parents before children.
        private static List<GameObject> ActiveObjects()
        {
            var found = new List<GameObject>();
            var stack = new Stack<Transform>();
            for (var i = Roots.Count - 1; i >= 0; i--) stack.Push(Roots[i].transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (!t.go.isActive || t.go.isDestroyed) continue;
                found.Add(t.go);
                for (var i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
            return found;
        }

        internal static IEnumerable<Object> FindObjectsOfType(Type type)
        {
            return ActiveObjects().SelectMany(go => go.components.Where(c => !c.isDestroyed && type.IsInstanceOfType(c)));
        }

        // Awake and OnEnable for every active object of the scene, then the Start pass.
        public static void LoadScene()
        {
            SceneLoaded = true;
            foreach (var go in SceneObjects().ToList())
            {
                if (go.activeInHierarchy) WakeObject(go);
            }
            RunPendingStarts();
        }

        #endregion

        #region life cycle

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && Live(c.go)) Wake(mb);
        }

        private static void WakeObject(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (mb.isDestroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.isEnabled && !mb.enableSent && !mb.isDestroyed && mb.go.activeInHierarchy)
            {
                mb.enableSent = true;
                Send(mb, "OnEnable");
                if (!mb.started) PendingStart.Add(mb);
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Send(mb, "OnDisable");
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.isEnabled == value) return;
            b.isEnabled = value;
            if (!(b is MonoBehaviour mb) || !Live(b.go)) return;
            if (value) Wake(mb);
            else Disable(mb);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.isActive == value) return;
            if (!Live(go) && !value)
            {
                go.isActive = false;
                return;
            }
            if (value)
            {
                go.isActive = true;
                if (!Live(go)) return;
                foreach (var t in Walk(go.transform).Where(t => t.go.activeInHierarchy).ToList()) WakeObject(t.go);
                return;
            }
            var leaving = Walk(go.transform).Where(t => t.go.activeInHierarchy).Select(t => t.go).ToList();
            go.isActive = false;
            foreach (var o in leaving)
            {
                foreach (var mb in o.components.OfType<MonoBehaviour>().ToList()) Disable(mb);
            }
            Routines.RemoveAll(r => leaving.Contains(r.owner.go));
        }

        private static void RunPendingStarts()
        {
            for (var i = 0; i < PendingStart.Count; i++)
            {
                var mb = PendingStart[i];
                if (mb.started || mb.isDestroyed || !mb.enableSent) continue;
                mb.started = true;
                Send(mb, "Start");
            }
            PendingStart.Clear();
        }

        #endregion

        #region messages

        private static MethodInfo FindMessage(Type type, string name)
        {
            MethodInfo found;
            if (Messages.TryGetValue((type, name), out found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition
                                              && m.GetParameters().Length == (name.StartsWith("OnTrigger") ? 1 : 0));
                if (found != null) break;
            }
            Messages[(type, name)] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string name, object argument = null)
        {
            var m = FindMessage(mb.GetType(), name);
            if (m == null) return;
            try
            {
                // A Start declared to return IEnumerator is only called here and its enumerator is
                // dropped, so its body never runs, unlike Unity, which runs such a Start as a
                // coroutine.
                m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionCount++;
                Debug.LogException(e.InnerException);
            }
        }

        private static void Broadcast(string name)
        {
            var receivers = ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>())
                                          .Where(mb => mb.started && FindMessage(mb.GetType(), name) != null)
                                          .ToList();
            foreach (var mb in receivers)
            {
                if (mb.enableSent && !mb.isDestroyed && mb.go.activeInHierarchy) Send(mb, name);
            }
        }

        #endregion

        #region frame

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            RunPendingStarts();
            // FixedUpdate and the physics step run exactly once per frame here, with the fixed
            // step equal to the frame time; Unity runs them zero or more times per frame, as many
            // as the real time elapsed calls for.
            Broadcast("FixedUpdate");
            Physics.Step(Time.fixedDeltaTime);
            RunPendingStarts();
            Broadcast("Update");
            StepRoutines();
            Broadcast("LateUpdate");
            Input.EndFrame();
            DestroyPending();
        }

        // OnApplicationQuit to every active MonoBehaviour of the scene.
        public static void Quit()
        {
            QuitRequested = true;
            foreach (var mb in ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
            {
                if (mb.awoken) Send(mb, "OnApplicationQuit");
            }
        }

        #endregion

        #region destroy

        internal static void Destroy(Object obj)
        {
            if (obj == null || PendingDestroy.Contains(obj)) return;
            if (obj is Transform) throw new InvalidOperationException("Can't destroy Transform component of '" + obj.name + "'.");
            PendingDestroy.Add(obj);
        }

        private static void DestroyPending()
        {
            var list = PendingDestroy.ToList();
            PendingDestroy.Clear();
            foreach (var obj in list.Where(o => o != null))
            {
                if (obj is GameObject go) DestroyObject(go);
                else DestroyComponent((Component) obj);
            }
        }

        private static void DestroyObject(GameObject go)
        {
            var all = Walk(go.transform).Select(t => t.go).ToList();
            foreach (var o in all)
            {
                foreach (var mb in o.components.OfType<MonoBehaviour>().ToList())
                {
                    Disable(mb);
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
            }
            foreach (var o in all)
            {
                foreach (var c in o.components) c.isDestroyed = true;
                o.isDestroyed = true;
            }
            var parent = go.transform.parentTransform;
            if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
            Roots.Remove(go);
            Routines.RemoveAll(r => r.owner.go.isDestroyed);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.isDestroyed = true;
            c.go.components.Remove(c);
            StopCoroutines(c);
        }

        #endregion

        #region instantiate

        internal static Object Instantiate(Object original)
        {
            // Only GameObjects and Components can be copied here, as any other Object fails on the
            // cast, whereas Unity also instantiates other objects such as ScriptableObjects.
            var source = original as GameObject ?? ((Component) original).go;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneHierarchy(source.transform, null, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields((Component) pair.Key, (Component) pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            if (Live(clone)) WakeHierarchy(clone);
            return original is GameObject ? clone : map[original];
        }

        private static void WakeHierarchy(GameObject go)
        {
            foreach (var t in Walk(go.transform).Where(t => t.go.activeInHierarchy).ToList()) WakeObject(t.go);
        }

        private static GameObject CloneHierarchy(Transform source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.go.name) { tag = source.go.tag, layer = source.go.layer, isActive = source.go.isActive };
            map[source.go] = copy;
            map[source] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.localPosition;
            copy.transform.localScale = source.localScale;
            copy.transform.eulerAngles = source.eulerAngles;
            foreach (var c in source.go.components.Skip(1).Where(c => !c.isDestroyed))
            {
                var cc = (Component) Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (var child in source.children.ToList()) CloneHierarchy(child, copy.transform, map);
            return copy;
        }

        // The game's scripts copy their public and [SerializeField] fields, as the engine
        // serialises them; the engine's and the plug-ins' components copy all their state.
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour) to).isEnabled = b.isEnabled;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool script = t.Assembly.GetName().Name == "Assembly-CSharp";
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // Other reference values are shared with the original, and script fields of
                    // types Unity does not serialise are copied too; Unity's Instantiate gives the
                    // clone its own copies of serialisable class instances and leaves unserialised
                    // fields, such as a Dictionary, at their initial values.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList) Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        #endregion

        #region coroutines

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Coroutine handle;
            public float resumeAt;
            public Coroutine waitingFor;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body, handle = new Coroutine() };
            Advance(r);
            if (!r.handle.done) Routines.Add(r);
            return r.handle;
        }

        internal static void StopCoroutines(Component owner) { Routines.RemoveAll(r => r.owner == owner); }

        // Runs the routine to its next yield and notes what it waits for.
        private static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                ExceptionCount++;
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                r.handle.done = true;
                return;
            }
            var current = r.body.Current;
            r.waitingFor = null;
            r.resumeAt = 0;
            if (current is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
            else if (current is Coroutine c) r.waitingFor = c;
            else if (current is IEnumerator nested) r.waitingFor = StartCoroutine(r.owner, nested);
        }

        private static void StepRoutines()
        {
            foreach (var r in Routines.ToList())
            {
                if (!Routines.Contains(r)) continue;
                if (r.owner.isDestroyed || !r.owner.go.activeInHierarchy)
                {
                    Routines.Remove(r);
                    continue;
                }
                if (Time.time + 1e-4f < r.resumeAt || (r.waitingFor != null && !r.waitingFor.done)) continue;
                Advance(r);
                if (r.handle.done) Routines.Remove(r);
            }
        }

        #endregion
    }
}
