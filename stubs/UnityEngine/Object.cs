// Stand-in for the Unity engine (not to be had here): objects, the hierarchy and components.
// Only the members that the game's scripts, the paint stand-in and the player call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Cloning.CloneHierarchy(go);
            var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            // For anything but a GameObject this makes a lone copy of the object with only its
            // public fields copied. Unity, given a component, clones its whole GameObject and
            // returns the copy's component, and it also copies private fields marked
            // SerializeField.
            Cloning.CopyFields(original, copy, o => o);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Walks up and marks the root of the hierarchy; Unity instead acts only on a root
            // object and warns when given a child.
            var root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.persistent = true;
        }

        /// <summary>
        /// Only components are searched, so asking for GameObject finds nothing here, while Unity
        /// returns the active GameObjects.
        /// </summary>
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        /// <summary>The components of that type on active objects.</summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // No constructor or field initializer runs, so every field starts null or zero, and no
            // Awake or OnEnable is called; Unity's CreateInstance runs all of these.
            var so = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            so.name = typeof(T).Name;
            return so;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        bool active = true;

        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            Engine.Wake(this);
            return c;
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // Matches whole names only; Unity also reads a name holding a slash as a path down the
            // hierarchy.
            foreach (var go in Engine.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs at once up to the first yield, then resumes in the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        /// <summary>Calls the method of that name (private too) after the delay.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time, Engine.frame));
        }
    }

    /// <summary>Always a RectTransform here. position is the parent's position plus anchoredPosition.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector2 local;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentTransform == null ? (Vector3)local : parentTransform.position + (Vector3)local;
            // Only x and y are kept and parent rotation is ignored, so the z given is lost, unlike
            // in Unity.
            set => local = parentTransform == null ? (Vector2)value : (Vector2)(value - parentTransform.position);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>Finds by a path of child names, inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.children.Find(t => t.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Adds each angle to its own axis and wraps it, so 350 plus 20 on z gives 10. Unity
            // composes rotations, which matches this only for turns about one axis.
            localEulerAngles = new Vector3((localEulerAngles.x + xAngle + 360) % 360,
                (localEulerAngles.y + yAngle + 360) % 360, (localEulerAngles.z + zAngle + 360) % 360);
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => local; set => local = value; }
    }

    static class Cloning
    {
        internal static GameObject CloneHierarchy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var root = CloneObject(original, null, map);
            root.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, pair.Value, o => o != null && map.TryGetValue(o, out var to) ? to : o);
            Engine.Wake(root);
            return root;
        }

        static GameObject CloneObject(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name);
            map[original] = go;
            map[original.transform] = go.transform;
            go.SetActive(original.activeSelf);
            go.transform.parentTransform = parent;
            parent?.children.Add(go.transform);
            go.transform.local = original.transform.local;
            go.transform.localEulerAngles = original.transform.localEulerAngles;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)original.transform).sizeDelta;
            foreach (var c in original.components)
                if (!(c is Transform) && !c.destroyed)
                    map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in original.transform.children)
                CloneObject(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Copies the serialized (public) fields: lists and [Serializable] objects are copied,
        /// references to Unity objects go through remap.
        /// </summary>
        internal static void CopyFields(object from, object to, Func<Object, Object> remap)
        {
            for (var t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Copy(f.GetValue(from), remap));
        }

        static object Copy(object value, Func<Object, Object> remap)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return remap(o);
                case string _: return value;
                case IList list when value.GetType().IsGenericType || value is Array:
                    var type = value.GetType();
                    var copy = type.IsArray ? Array.CreateInstance(type.GetElementType(), list.Count) : (IList)Activator.CreateInstance(type);
                    for (int i = 0; i < list.Count; i++)
                        if (type.IsArray) copy[i] = Copy(list[i], remap); else copy.Add(Copy(list[i], remap));
                    return copy;
            }
            var vt = value.GetType();
            if (vt.IsValueType || (vt.Attributes & TypeAttributes.Serializable) == 0) return value;
            var item = vt.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(vt) : RuntimeHelpers.GetUninitializedObject(vt);
            CopyFields(value, item, remap);
            return item;
        }
    }
}
