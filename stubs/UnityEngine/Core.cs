// Stand-in for the Unity engine's objects, components and scripts: only what the scripts and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public int layer;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            // Only the flag changes in this stub; Unity would also call OnEnable or OnDisable on
            // the object's scripts.
            active = value;
        }

        /// <summary>Adds the component and runs its Awake.</summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            // This stub runs Awake even on an inactive object, while Unity holds Awake back until
            // the object is first activated.
            EngineLoop.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object's component first, then its children's, depth first.</summary>
        public T GetComponentInChildren<T>() where T : class {
            T own = GetComponent<T>();
            if (own != null) {
                return own;
            }
            return transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public override string ToString() => name + " (" + GetType().Name + ")";
    }

    public class Behaviour : Component {
    }

    public class MonoBehaviour : Behaviour {
        /// <summary>Runs the routine to its first yield now; the engine loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            EngineLoop.StartCoroutine(this, (IEnumerator)EngineLoop.Send(this, methodName), methodName);

        /// <summary>Stops only the coroutines of this script started under that name.</summary>
        public void StopCoroutine(string methodName) {
            foreach (Coroutine routine in EngineLoop.coroutines.Where(c => c.owner == this && c.name == methodName)) {
                routine.done = true;
            }
        }
    }

    public class Transform : Component {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;

        /// <summary>Moving a transform moves its children with it.</summary>
        public Vector3 position {
            get => worldPosition;
            set {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) {
                    child.position += delta;
                }
            }
        }

        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(Vector3 translation) {
            position += rotation * translation;
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal float wakeTime;
        internal int startFrame;
        internal bool done;
    }
}
