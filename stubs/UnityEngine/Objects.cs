// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// MonoBehaviour, Transform and RectTransform, holding the scene's hierarchy in memory.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int made;
        internal readonly int id = ++made;
        private string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>Clones a GameObject with its components and children; a parent keeps the local values.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null) => EngineHost.Clone(original, parent);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => EngineHost.destroyQueue.Add(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>A new object is a root of the scene; a RectTransform among the types replaces its Transform.</summary>
        public GameObject(string name = "GameObject", params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            transform.SetParent(null, false);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
        }

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : transform.isRoot);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy) EngineHost.Activate(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy) EngineHost.Wake(behaviour);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>Active objects only, as the engine finds them.</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole here, while Unity's GameObject.Find reads a name with
            // slashes as a path through the hierarchy.
            foreach (GameObject go in EngineHost.ActiveObjects())
            {
                if (go.name == name) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool hadAwake, hadStart;

        public void StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        internal override Component CloneFor(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(owner);
            copy.hadAwake = copy.hadStart = false;
            return copy;
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Position, angle about z and scale, each relative to the parent; the world values are derived
    /// through the parents, so a child moves with its parent.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 localPosition;
        private float localAngle;
        internal bool isRoot;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are compared by name here, while Unity's Transform.Find also
        /// follows a slash-separated path to a deeper child.
        /// </summary>
        public Transform Find(string childName) => children.Find(child => child.name == childName);
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal IEnumerable<Transform> Children => children;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            float worldAngle = WorldAngle;
            Detach();
            parentTransform = newParent;
            (newParent != null ? newParent.children : EngineHost.roots).Add(this);
            isRoot = newParent == null;
            // Only the position and angle are kept here; localScale stays as it was, unlike Unity,
            // which also adjusts the local scale to keep the world scale.
            if (worldPositionStays)
            {
                position = worldPosition;
                localAngle = worldAngle - (parentTransform?.WorldAngle ?? 0);
            }
            if (!wasActive && gameObject.activeInHierarchy) EngineHost.Activate(gameObject);
        }

        internal void Detach()
        {
            (parentTransform != null ? parentTransform.children : EngineHost.roots).Remove(this);
            parentTransform = null;
            isRoot = false;
        }

        internal void CopyLocalValues(Transform source)
        {
            localPosition = source.localPosition;
            localAngle = source.localAngle;
            localScale = source.localScale;
        }

        internal void AddClonedChild(Transform child)
        {
            child.parentTransform = this;
            children.Add(child);
        }

        private float WorldAngle => (parentTransform?.WorldAngle ?? 0) + localAngle;

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 scale = localScale;
                for (Transform p = parentTransform; p != null; p = p.parentTransform)
                {
                    scale = new Vector3(scale.x * p.localScale.x, scale.y * p.localScale.y, scale.z * p.localScale.z);
                }
                return scale;
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                Vector3 scale = parentTransform.lossyScale;
                Vector2 turned = Turn(new Vector2(localPosition.x * scale.x, localPosition.y * scale.y), parentTransform.WorldAngle);
                return parentTransform.position + new Vector3(turned.x, turned.y, localPosition.z);
            }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 offset = value - parentTransform.position;
                Vector2 turned = Turn(offset, -parentTransform.WorldAngle);
                Vector3 scale = parentTransform.lossyScale;
                localPosition = new Vector3(turned.x / scale.x, turned.y / scale.y, offset.z);
            }
        }

        public Quaternion rotation
        {
            get => Quaternion.AboutZ(WorldAngle);
            set => localAngle = value.AngleAboutZ - (parentTransform?.WorldAngle ?? 0);
        }

        /// <summary>Only z is used: the 2D heading, in 0 to 360.</summary>
        public Vector3 eulerAngles
        {
            // x and y always read 0 here and the setter keeps only z, unlike Unity, which keeps
            // all three angles.
            get => new Vector3(0, 0, ((WorldAngle % 360) + 360) % 360);
            set => localAngle = value.z - (parentTransform?.WorldAngle ?? 0);
        }

        /// <summary>The heading in the plane: angle 0 points along +y.</summary>
        public Vector3 up
        {
            get => Turn(new Vector2(0, 1), WorldAngle);
            set => localAngle = (float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI) - (parentTransform?.WorldAngle ?? 0);
        }

        private static Vector2 Turn(Vector2 v, float degrees)
        {
            double a = degrees * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
            return new Vector2((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// The rectangle is always centred on the transform's origin with sizeDelta as its size,
        /// while in Unity it depends on the pivot and anchors and equals sizeDelta only when the
        /// anchors coincide.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
