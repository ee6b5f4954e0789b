// A stand-in for the Unity engine, not the engine: the 2D physics, audio, animation, rendering, camera
// and UI components the game's scripts use. What a player would see or hear goes to the console log.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2? target;

        /// <summary>
        /// Nothing here applies velocity; only MovePosition moves the body, unlike Unity, where
        /// velocity moves it every physics step.
        /// </summary>
        public Vector2 velocity;
        public Vector2 position => transform.position;

        /// <summary>Moves the body there in the next physics step.</summary>
        public void MovePosition(Vector2 position) => target = position;

        internal void Move()
        {
            if (target is Vector2 p) transform.position = new Vector3(p.x, p.y, transform.position.z);
            target = null;
        }
    }

    /// <summary>A box of a size around the object's position.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        /// <summary>
        /// This is a box overlap using size, whereas Unity's Collider2D is a base class without
        /// size (BoxCollider2D has one).
        /// </summary>
        internal bool Overlaps(Collider2D other) =>
            Math.Abs(transform.position.x - other.transform.position.x) < (size.x + other.size.x) / 2
            && Math.Abs(transform.position.y - other.transform.position.y) < (size.y + other.size.y) / 2;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject other) => gameObject = other;
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds.</summary>
        public float length;
    }

    public class AudioSource : Component
    {
        float end, lastShot = float.MinValue;

        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying => Time.time < end;

        public void Play()
        {
            Engine.Log($"{name} plays {clip.name}");
            // pitch is ignored: the clip always lasts its full length, whereas in Unity a higher
            // pitch plays it faster and ends it sooner.
            end = Time.time + clip.length;
        }

        /// <summary>Shots that follow each other within 0.15 s, as a phrase's letters do, make one line.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (Time.time - lastShot > 0.15f) Engine.Log($"{name} plays {clip.name}");
            lastShot = Time.time;
            end = Math.Max(end, Time.time + clip.length);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Log($"{clip.name} plays at {position}");
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => Set(name, value, false);
        public void SetFloat(string name, float value) => Set(name, value, 0f);
        public void SetInteger(string name, int value) => Set(name, value, 0);

        void Set(string parameter, object value, object unset)
        {
            if (Equals(values.TryGetValue(parameter, out var old) ? old : unset, value)) return;
            values[parameter] = value;
            Engine.Log($"{name} {parameter} = {value}");
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        Sprite current;
        public Sprite sprite
        {
            get => current;
            set => Engine.Change(ref current, value, $"{name} sprite: {value?.name}");
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5, aspect = 16f / 9;

        /// <summary>For an orthographic camera: (0, 0) is the lower-left corner of the view, (1, 1) the upper-right.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 p) => transform.position
            + new Vector3((p.x - 0.5f) * 2 * orthographicSize * aspect, (p.y - 0.5f) * 2 * orthographicSize, p.z);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        Sprite current;
        public Sprite sprite
        {
            get => current;
            set => Engine.Change(ref current, value, $"{name} sprite: {value?.name}");
        }
    }

    public class Text : Component
    {
        string current;
        public string text
        {
            get => current;
            set => Engine.Change(ref current, value, $"{name}: {value}");
        }
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}
