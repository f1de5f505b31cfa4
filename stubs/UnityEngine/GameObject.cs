// Stand-in for UnityEngine: a GameObject keeps its components and, through its Transform, its children.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A GameObject keeps its components in a list that starts with its Transform, and registers
    /// itself with StandInPlayer as a root when made. AddComponent first attaches any
    /// RequireComponent types the object lacks, then reports the new component to StandInPlayer;
    /// AttachComponent alone skips that report. Being active depends on the object's own flag,
    /// whether it is destroyed, and its parents. SetActive informs StandInPlayer only when the flag
    /// changes, and Find searches the active roots' hierarchies by name or path.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        /// <summary>The scene the object belongs to while it is a root; 0 for none (kept across loads).</summary>
        internal int sceneHandle = SceneManagement.SceneManager.HandleForNewObjects;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.attachedTo = this;
            components.Add(transform);
            StandInPlayer.AddRoot(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get; private set; }

        /// <summary>The layer (0 to 31) physics queries filter by.</summary>
        public int layer { get; set; }

        public string tag { get; set; } = "Untagged";

        public GameObject gameObject => this;

        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            StandInPlayer.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the component and those its RequireComponent attributes name; a RectTransform takes the
        /// place of the object's Transform, as in Unity.</summary>
        public Component AddComponent(Type type)
        {
            var c = AttachComponent(type);
            StandInPlayer.ComponentAdded(c);
            return c;
        }

        /// <summary>Adds the component without the lifecycle calls (for Instantiate, which makes them after the
        /// fields are copied).</summary>
        internal Component AttachComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1 })
                    if (t != null && GetComponent(t) == null) AttachComponent(t);
            if (type == typeof(RectTransform) && transform is RectTransform) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.attachedTo = this;
            if (c is RectTransform rt)
            {
                transform.MoveTo(rt);
                components[components.IndexOf(transform)] = rt;
                transform = rt;
                return rt;
            }
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>Finds an active object by name, or by a path of names separated by '/'.</summary>
        public static GameObject Find(string name)
        {
            foreach (var root in StandInPlayer.Roots)
            {
                if (!root.activeInHierarchy) continue;
                if (name.Contains('/'))
                {
                    var path = name.TrimStart('/');
                    var first = path.Split('/')[0];
                    if (root.name != first) continue;
                    var rest = path.Substring(first.Length).TrimStart('/');
                    var found = rest.Length == 0 ? root.transform : root.transform.Find(rest);
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                else
                {
                    var t = root.transform.SelfAndDescendants().FirstOrDefault(x => x.name == name && x.gameObject.activeInHierarchy);
                    if (t != null) return t.gameObject;
                }
            }
            return null;
        }
    }
}
