// A stand-in for the Unity engine, not the engine: objects, components and their lifecycle, written
// from what the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool IsDead => false;

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDead, bNull = b is null || b.IsDead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Engine.Clone(original, out GameObject go);
            go.transform.position = position;
            go.transform.rotation = rotation;
            return Engine.Placed(clone, go);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T clone = Engine.Clone(original, out GameObject go);
            go.transform.position = parent.position + go.transform.position;
            go.transform.parent = parent;
            return Engine.Placed(clone, go);
        }

        /// <summary>At the end of the frame. The scripts destroy whole objects only.</summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);

        /// <summary>
        /// Casting to GameObject throws for a Component. Unity also accepts a component and keeps
        /// its whole GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Live().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, dying, destroyed, prefab;
        internal override bool IsDead => destroyed;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Runs no Awake here. Unity calls Awake at once when the component is added to an active
        /// object. In this stub, scripts wake only through Engine.AwakeAll, for example when
        /// SetActive shows an object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Writes a log line on each change, which Unity does not do. The tests count these
            // lines.
            Engine.Log(name + (value ? " shown" : " hidden"));
            if (value) Engine.AwakeAll();
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(go => go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(go => go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool IsDead => gameObject.destroyed;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world-space field. Moving a parent does not move its children, unlike Unity,
        /// where children follow the parent's transform.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}
