// Stands in for the engine's objects: game objects in the running level, their components, the
// transform hierarchy (local and world position and rotation), scripts that get their messages by
// name, and the sound, particle, texture and log parts that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }
        /// <summary>
        /// Only a null reference is false here. In Unity, a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
    }

    public class GameObject : Object {
        /// <summary>The objects of the running level.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Renderer renderer => GetComponent<Renderer>();

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => scene.Find(g => g.name == name);

        internal void Send(string message) {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                script.Send(message);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class Transform : Component {
        /// <summary>
        /// A plain field: setting it keeps localPosition, so the object jumps with its new parent.
        /// Setting Unity's transform.parent keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public Quaternion rotation {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }

    public class MonoBehaviour : Component {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Application.Resume(routine);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Type.EmptyTypes).Invoke(this, null));

        public static void print(object message) => Debug.Log(message);

        /// <summary>
        /// Finds public methods only. Unity also sends messages to private Start, Update and the
        /// like.
        /// </summary>
        internal void Send(string message) =>
            GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Renderer : Component { }

    public class Texture : Object {
        public int width, height;
    }

    public class GUITexture : Component {
        public Texture texture;
        public Rect pixelInset;
    }

    public class AudioSource : Component {
        public int plays;

        public void Play() {
            plays++;
            Debug.Log(name + " plays its sound");
        }
    }

    public class ParticleEmitter : Component {
        public int emissions;

        public void Emit() {
            emissions++;
            Debug.Log(name + " emits particles");
        }
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
