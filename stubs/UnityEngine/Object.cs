// Plain stand-in for the Unity engine, written from the scripts' calls: objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;

        public virtual string name { get; set; }

        // A destroyed object equals null and tests false, as Unity's do.
        public static implicit operator bool(Object o) => o is not null && !(o is Component c ? c.gameObject : o).dead;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>A live copy in the open scene; fields that point into the original point into the copy.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Only the object's own components are copied; a stub object has no child objects,
            // whereas Unity's Instantiate also copies the whole child hierarchy.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy };
            foreach (var part in original.parts)
                map[part] = part is Transform ? copy.transform : Activator.CreateInstance(part.GetType());
            foreach (var part in original.parts)
            {
                var to = (Component)map[part];
                for (var t = part.GetType(); t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(part);
                        f.SetValue(to, value is not null && map.TryGetValue(value, out var mapped) ? mapped : value);
                    }
                if (to is not Transform)
                    copy.parts.Add(to);
            }
            foreach (var script in copy.parts.OfType<MonoBehaviour>().ToList())
                Engine.Awaken(script);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame; Destroy(null) does nothing.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued here, so destroying a component does nothing in this
            // stub, whereas Unity removes that component from its object.
            if (obj is GameObject g)
                Engine.doomed.Add(g);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            if (obj is GameObject g)
                g.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> parts = new();
        internal bool kept;
        readonly bool prefab;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = AddComponent<Transform>();
            if (!prefab)
                Engine.live.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T { gameObject = this };
            parts.Add(part);
            if (part is MonoBehaviour script && !prefab)
                Engine.Awaken(script);
            return part;
        }

        public T GetComponent<T>() where T : Component => parts.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject Find(string name) => Engine.live.Find(g => g.name == name);

        public static GameObject FindWithTag(string tag) => Engine.live.Find(g => g.tag == tag);

        /// <summary>Calls the method, private or public, on each script of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A script without the method is skipped silently here; Unity's SendMessage requires a
            // receiver by default and logs an error when no component has the method.
            foreach (var script in parts.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs to the first yield at once; the frames resume it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine(this, routine), true);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public void SetParent(Transform parent) => this.parent = parent;
    }
}
