// Stand-in for the Unity engine, which does not run here: only the members that the game's scripts
// and the start call, with a small frame loop (messages, coroutines, scene loads). It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>The start's part: the key goes down or up in the next frame.</summary>
        public static void Press(KeyCode key, bool isDown) => (isDown ? down : up).Add(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            // Unlike Unity, each SetInt also prints a "PlayerPrefs key=value" line, which the
            // tests look for. Nothing is saved to disk, so values last only while the process
            // runs.
            Console.WriteLine($"PlayerPrefs {key}={value}");
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        /// <summary>
        /// Prints "Quit" and keeps reading commands, where Unity's built player would close.
        /// </summary>
        public static void Quit() => Console.WriteLine("Quit");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

        public GameObject(string name) { this.name = name; }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var script = new T { gameObject = this };
            scripts.Add(script);
            Engine.scripts.Add(script);
            if (activeSelf) script.Enable();
            return script;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var script in scripts)
            {
                if (value) script.Enable();
                else script.Send("OnDisable");
            }
        }
    }

    public class MonoBehaviour
    {
        public GameObject gameObject { get; internal set; }
        internal bool awake, started;

        public void StartCoroutine(string methodName) => Engine.Resume((IEnumerator)Send(methodName));

        /// <summary>Calls the script's message method of that name, private or public, if it has one.</summary>
        internal object Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            Send("OnEnable");
        }
    }

    /// <summary>Unity's part that the start runs: frames, coroutines and scene loads.</summary>
    public static class Engine
    {
        public static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        /// <summary>Set by the start: builds the named scene's objects.</summary>
        public static Action<string> BuildScene;
        internal static string pendingScene;
        static readonly List<(IEnumerator routine, double at)> routines = new List<(IEnumerator, double)>();
        static double time;

        public static void Load(string scene)
        {
            // Only OnDisable is sent to the old scene's scripts. Unity also destroys the objects
            // and sends OnDestroy, which this stub never does.
            foreach (var script in scripts) script.gameObject.SetActive(false);
            scripts.Clear();
            routines.Clear();
            Console.WriteLine("Scene " + scene);
            BuildScene(scene);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (var script in scripts.Where(s => s.gameObject.activeSelf).ToList())
            {
                if (!script.started)
                {
                    script.started = true;
                    script.Send("Start");
                }
                script.Send("Update");
            }
            foreach (var due in routines.Where(r => r.at <= time).ToList())
            {
                routines.Remove(due);
                Resume(due.routine);
            }
            Input.down.Clear();
            Input.up.Clear();
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        /// <summary>Runs the coroutine to its next yield and keeps it until the time it waits for.</summary>
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Slider
    {
        float current;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Button
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
