// Stand-in for the Unity engine's player loop (UnityEngine): what the host program calls to start a
// scene and run frames, with the life cycle messages, coroutines, end-of-frame destruction and a
// minimal 2D physics of velocities and trigger messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static float physicsTime;
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Drops every object of the old scene, its coroutines, its contacts, the input and a quit.</summary>
        public static void NewScene()
        {
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            touching.Clear();
            physicsTime = 0;
            Input.Release();
            Application.quitRequested = false;
        }

        /// <summary>
        /// One frame: Start for behaviours that have not had it, a physics step with its trigger
        /// messages for each fixed step the frame time fills, Update, coroutines, then the
        /// destruction asked for during the frame.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = ActiveComponents<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.hadStart && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.hadStart = true;
                    Send(behaviour, "Start");
                }
            }
            // Unlike Unity, which sends FixedUpdate to scripts on each fixed step, this loop only
            // moves bodies and checks triggers.
            for (physicsTime += deltaTime; physicsTime > Time.fixedDeltaTime - 1e-5f; physicsTime -= Time.fixedDeltaTime)
            {
                Physics(Time.fixedDeltaTime);
            }
            // No LateUpdate is sent after Update, unlike Unity.
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
            }
            // A coroutine started during this frame's Start or Update is stepped here in the same
            // frame with deltaTime already taken off its wait, so one that yields null resumes
            // now, whereas Unity resumes it on the next frame.
            StepCoroutines(deltaTime);
            Input.EndFrame();
            // Destroyed objects and components get no OnDisable or OnDestroy message here, unlike
            // Unity.
            foreach (Object obj in destroyQueue.ToArray())
            {
                if (obj is GameObject go)
                {
                    go.destroyed = true;
                    go.transform.Detach();
                }
                else if (obj is Component component)
                {
                    component.gameObject.components.Remove(component);
                }
            }
            destroyQueue.Clear();
        }

        /// <summary>Every object in the scene whose parents and itself are active, in hierarchy order.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform root in roots.ToArray()) Collect(root, found);
            return found;
        }

        private static void Collect(Transform t, List<GameObject> found)
        {
            if (!t.gameObject.activeSelf) return;
            found.Add(t.gameObject);
            foreach (Transform child in t.Children) Collect(child, found);
        }

        public static List<T> ActiveComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component component in go.components)
                {
                    if (component is T t) found.Add(t);
                }
            }
            return found;
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && go.activeInHierarchy) Wake(behaviour);
            }
            foreach (Transform child in new List<Transform>(go.transform.Children))
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
            }
        }

        /// <summary>Awake once, then OnEnable on each activation.</summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.hadAwake)
            {
                behaviour.hadAwake = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        private static void Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static void SendToScripts(GameObject go, string message, Collider2D other)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour && go.activeInHierarchy) Send(component, message, other);
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, copies);
            copy.name = original.name + "(Clone)";
            foreach (Object made in copies.Values)
            {
                if (made is Component component && !(made is Transform)) Remap(component, copies);
            }
            if (parent != null) parent.AddClonedChild(copy.transform);
            else copy.transform.SetParent(null, false);
            if (copy.activeInHierarchy) Activate(copy);
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name, original.transform is RectTransform) { tag = original.tag };
            if (!original.activeSelf) copy.SetActive(false);
            copy.transform.CopyLocalValues(original.transform);
            if (original.transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform) continue;
                Component made = component.CloneFor(copy);
                copy.components.Add(made);
                copies[component] = made;
            }
            foreach (Transform child in original.transform.Children)
            {
                copy.transform.AddClonedChild(CloneTree(child.gameObject, copies).transform);
            }
            return copy;
        }

        /// <summary>References into the cloned hierarchy point at the copies, as the engine does.</summary>
        private static void Remap(Component component, Dictionary<Object, Object> copies)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object made))
                    {
                        field.SetValue(component, made);
                    }
                }
            }
        }

        private sealed class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float wait;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(new Coroutine { owner = owner, routine = routine, wait = (routine.Current as WaitForSeconds)?.seconds ?? 0 });
        }

        /// <summary>A coroutine goes on once its wait has run out, and stops with its object or its end.</summary>
        private static void StepCoroutines(float deltaTime)
        {
            foreach (Coroutine running in coroutines.ToArray())
            {
                running.wait -= deltaTime;
                if (!running.owner.gameObject.activeInHierarchy) coroutines.Remove(running);
                else if (running.wait > 1e-4f) continue;
                else if (running.routine.MoveNext()) running.wait = (running.routine.Current as WaitForSeconds)?.seconds ?? 0;
                else coroutines.Remove(running);
            }
        }

        /// <summary>
        /// Bodies move by their velocity. Two colliders touch when
        /// their sprite bounds overlap, one of them is a trigger and one has a Rigidbody2D, not the
        /// same one; a contact that starts or ends sends OnTriggerEnter2D or OnTriggerExit2D to the
        /// scripts on both objects and on the body's object when the collider sits on its child.
        /// </summary>
        private static void Physics(float deltaTime)
        {
            foreach (Rigidbody2D body in ActiveComponents<Rigidbody2D>())
            {
                // Bodies move by velocity alone; unlike a dynamic Rigidbody2D in Unity, neither
                // gravity nor mass acts on them.
                body.transform.position += (Vector3)(body.velocity * deltaTime);
            }

            // Each collider's body and bounds are read once a frame, not once a pair.
            var colliders = ActiveComponents<Collider2D>().FindAll(c => c.GetComponent<SpriteRenderer>() != null)
                .ConvertAll(c => (collider: c, body: c.attachedRigidbody, bounds: c.GetComponent<SpriteRenderer>().bounds));
            colliders.Sort((a, b) => a.collider.id.CompareTo(b.collider.id));
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Overlap is tested on the sprite renderers' bounds, not on the collider
                    // shapes as in Unity, and a collider without a SpriteRenderer never touches
                    // anything.
                    if ((a.collider.isTrigger || b.collider.isTrigger) && (a.body != null || b.body != null) && a.body != b.body &&
                        a.bounds.Intersects(b.bounds))
                    {
                        now.Add((a.collider, b.collider));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            // Only enter and exit messages are sent; Unity also sends OnTriggerStay2D, and pairs
            // with no trigger get no collision messages here.
            foreach (var pair in now)
            {
                if (!before.Contains(pair)) Contact(pair.Item1, pair.Item2, "OnTriggerEnter2D");
            }
            foreach (var pair in before)
            {
                if (!now.Contains(pair) && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy &&
                    pair.Item1.gameObject.components.Contains(pair.Item1) && pair.Item2.gameObject.components.Contains(pair.Item2))
                {
                    Contact(pair.Item1, pair.Item2, "OnTriggerExit2D");
                }
            }
        }

        private static void Contact(Collider2D a, Collider2D b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                SendToScripts(self.gameObject, message, other);
                Rigidbody2D body = self.attachedRigidbody;
                if (body != null && body.gameObject != self.gameObject) SendToScripts(body.gameObject, message, other);
            }
        }
    }
}
