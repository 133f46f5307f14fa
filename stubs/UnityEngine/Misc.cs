// Stand-in for the Unity engine's log, platform, saved settings, animation, sound, particles and UI text.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application {
        /// <summary>No browser here: prints the address it would open.</summary>
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
    }

    /// <summary>Saved settings, kept in memory.</summary>
    public static class PlayerPrefs {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    /// <summary>Keeps which triggers are set; there is no state machine to use them up.</summary>
    public class Animator : Behaviour {
        public readonly HashSet<string> setTriggers = new HashSet<string>();

        public void SetTrigger(string name) => setTriggers.Add(name);
        public void ResetTrigger(string name) => setTriggers.Remove(name);
    }

    public class AudioSource : Behaviour {
        public int playCount;

        public void Play() => playCount++;
    }

    public class ParticleSystem : Component {
        public int playCount;

        public void Play() => playCount++;
    }
}

namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text;
    }
}
