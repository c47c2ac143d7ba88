// A plain stand-in for the Unity engine: objects, game objects, components and transforms,
// with only the members that the game's scripts and the start use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Clones the object with its components and children under the parent, then wakes the
        /// clone if it is active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = original.Clone(parent);
            Host.Activate(clone);
            return clone;
        }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Host.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(GameObject target) => target.transform.root.gameObject.kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Components of objects active in the hierarchy, in hierarchy order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.Active().SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.roots.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        /// <summary>
        /// Matches the whole name only; Unity's GameObject.Find also accepts a path with '/' and
        /// walks the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Host.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Host.Activate(this);
            if (was && !activeInHierarchy) Host.Deactivate(this);
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            Host.roots.Remove(copy);
            copy.components = components.Select(c => c.Copy(copy)).ToList();
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.children = new List<Transform>();
            copy.transform.Attach(parent);
            foreach (Transform child in transform.children)
            {
                // Each cloned child also gets "(Clone)" added to its name, unlike Unity, which
                // adds it to the cloned root only.
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        internal virtual Component Copy(GameObject owner)
        {
            // A shallow copy: fields keep pointing at the original hierarchy's objects and share
            // its lists, unlike Unity's Instantiate, which redirects references inside the copied
            // hierarchy to their clones.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour) Host.EnabledChanged(behaviour);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Host.StopCoroutines(this);

        internal override Component Copy(GameObject owner)
        {
            var copy = (MonoBehaviour)base.Copy(owner);
            copy.awoken = copy.started = copy.enableSent = false;
            return copy;
        }
    }

    /// <summary>Position only: no rotation or scale.</summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 TransformPoint(Vector3 point) => position + point;

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Attach(parent);
            if (worldPositionStays) position = world;
        }

        public void SetAsLastSibling()
        {
            // On a root transform parent is null, so this throws, unlike Unity, which moves the
            // root to the end of the scene's root list.
            List<Transform> siblings = parent.children;
            siblings.Remove(this);
            siblings.Add(this);
        }

        internal void Attach(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            else Host.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else Host.roots.Add(gameObject);
        }
    }

    /// <summary>
    /// A rectangle on a Screen Space Overlay canvas, anchored at its parent's pivot, so the anchored
    /// position is the local position.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
    }
}
