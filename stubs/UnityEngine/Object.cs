// Stand-in of the Unity engine (core module): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform. No renderer; the host drives it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; } = "";

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>Clones the hierarchy with its components, named "X(Clone)", under parent,
        /// keeping its local position; fields that point inside the original point at the copy.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            bool building = EngineHost.building;
            EngineHost.building = true;
            GameObject clone = CloneTree(original, parent, map, original.name + "(Clone)");
            foreach (Object copy in map.Values)
            {
                if (copy is Component c) Remap(c, map);
            }
            EngineHost.building = building;
            if (!building) EngineHost.Wake(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, string name)
        {
            var go = new GameObject(name) { tag = source.tag, active = source.active };
            map[source] = go;
            RectTransform from = source.rectTransform, to = go.rectTransform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.rotation = from.rotation;
            to.sizeDelta = from.sizeDelta;
            to.Attach(parent);
            map[from] = to;
            for (int i = 1; i < source.components.Count; i++)
            {
                // MemberwiseClone copies every field, serialized or not, and the copy shares
                // lists, arrays and other reference-type fields with the source; Unity's
                // Instantiate copies only serialized fields and gives serialized collections their
                // own copies.
                var copy = (Component)source.components[i].MemberwiseClone();
                copy.destroyed = false;
                go.Add(copy);
                map[source.components[i]] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CloneTree(child.gameObject, to, map, child.gameObject.name);
            }
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly || t.Namespace != "UnityEngine"; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(c, copy);
                    else if (v is Events.UnityEventBase) f.SetValue(c, Activator.CreateInstance(v.GetType()));
                }
            }
        }

        /// <summary>Keeps the root of the target's hierarchy through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The root is marked even when target sits under a parent; Unity keeps only root
            // objects and just logs a warning for a child.
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        internal bool active = true;
        internal bool kept;

        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, so transform is always one; in Unity a new
            // GameObject gets a plain Transform.
            rectTransform = new RectTransform();
            Add(rectTransform);
            EngineHost.objects.Add(this);
        }

        public Transform transform => rectTransform;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) EngineHost.Wake(this);
            else EngineHost.StopCoroutinesOfInactive();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Add(c);
            if (c is MonoBehaviour b && activeInHierarchy && !EngineHost.building) EngineHost.Awake(b);
            return c;
        }

        internal void Add(Component c)
        {
            c.gameObject = this;
            c.order = EngineHost.nextOrder++;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                b.awoken = false;
                b.started = false;
                EngineHost.behaviours.Add(b);
            }
        }

        /// <summary>The first active object of that name, in creation order.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal long order;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        internal bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.target == this);

        public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public void StopAllCoroutines() => EngineHost.StopCoroutines(this);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion rotation { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        // Host-facing (the player's "show" walks the tree).
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Internal here, as is lossyScale, while Unity's Transform.root and lossyScale are public,
        /// so scripts cannot read them in this stub.
        /// </summary>
        internal Transform root => parentTransform == null ? this : parentTransform.root;

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        /// <summary>World position: the parent's world position plus its lossy scale times the
        /// local position (rotation ignored).</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        /// <summary>Moves under a new parent keeping the world position, as Unity does.</summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            Attach(p);
            position = world;
            if (gameObject.activeInHierarchy) EngineHost.Wake(gameObject);
        }

        internal void Attach(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
