// Stand-in for the Unity engine's player loop: the host (the example, the tests) calls it to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class EngineLoop {
        public const float Step = 0.02f;
        public static int frameCount { get; private set; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Empties the scene and sets the clock back to zero.</summary>
        public static void Reset() {
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            touching.Clear();
            frameCount = 0;
        }

        public static void Run(float seconds) {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--) {
                Frame();
            }
        }

        /// <summary>One frame: pending Starts, physics and triggers, Updates, then coroutines.</summary>
        public static void Frame() {
            frameCount++;
            foreach (MonoBehaviour script in Scripts().Where(started.Add)) {
                Send(script, "Start");
            }

            foreach (Rigidbody body in Active<Rigidbody>()) {
                Vector3 v = body.velocity;
                // This stub moves the body only along x and z, while Unity also moves it along y
                // and applies gravity.
                body.transform.position += new Vector3(v.x, 0f, v.z) * Step;
                body.velocity = v * Math.Max(0f, 1f - body.drag * Step);
            }

            Collider[] colliders = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++) {
                for (int j = i + 1; j < colliders.Length; j++) {
                    // This stub reports any pair with a trigger, while Unity reports a pair only
                    // when one of the two has a Rigidbody.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j])) {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now) {
                string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                SendToAll(a.gameObject, message, b);
                SendToAll(b.gameObject, message, a);
            }
            // This stub sends no OnTriggerExit when a pair stops touching, unlike Unity.
            touching = now;

            foreach (MonoBehaviour script in Scripts()) {
                Send(script, "Update");
            }

            foreach (Coroutine routine in coroutines.ToList()) {
                bool due = routine.wakeTime >= 0f ? Time.time >= routine.wakeTime - 1e-4f : routine.startFrame < frameCount;
                if (!routine.done && due) {
                    Advance(routine);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static T[] Active<T>() where T : Component => Object.FindObjectsOfType<T>();

        static MonoBehaviour[] Scripts() => Active<MonoBehaviour>();

        static void SendToAll(GameObject target, string message, Collider other) {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList()) {
                Send(script, message, other);
            }
        }

        /// <summary>Calls the script's method of that name, private ones too; what it throws is printed.</summary>
        internal static object Send(Component target, string message, params object[] args) {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method)) {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            if (method == null) {
                return null;
            }
            try {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e) {
                Print(e.InnerException);
                return null;
            }
        }

        public static void Print(Exception e) {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
            var coroutine = new Coroutine { owner = owner, routine = routine, name = name };
            if (routine != null) {
                coroutines.Add(coroutine);
                Advance(coroutine);
            }
            return coroutine;
        }

        static void Advance(Coroutine coroutine) {
            try {
                coroutine.done = !coroutine.routine.MoveNext();
            }
            catch (Exception e) {
                Print(e);
                coroutine.done = true;
            }
            coroutine.startFrame = frameCount;
            coroutine.wakeTime = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : -1f;
        }
    }
}
