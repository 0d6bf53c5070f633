// A plain stand-in for the Unity engine: the members that the comic calls, Unity's fixed-step loop,
// and a printed line with the game time for what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }   // ConsoleKey's value: a terminal's key maps over

    public class Component
    {
        /// <summary>
        /// A public field here; in Unity gameObject is a read-only property.
        /// </summary>
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string methodName) =>   // by name, private ones too, as Unity does
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void Invoke(string methodName, float time) => Application.invokes.Add((Time.time + time, () => Call(methodName)));
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; }
        internal readonly List<Component> components = new();

        public GameObject(string name, bool active = true)   // false: saved hidden in the scene
        {
            this.name = name;
            activeSelf = active;
            Application.scene.Add(this);
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf) Application.Print(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class AudioClip
    {
        public string name;
        public float length;   // seconds
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Application.Print($"{gameObject.name} plays {clip.name} ({clip.length} s)");
    }

    public static class Time
    {
        public static float time => Application.steps / 50f;   // 0.02 s steps, counted: no error adds up
    }

    public static class Input
    {
        /// <summary>
        /// Keys are only added, never released except by Reset, so GetKey stays true once pressed;
        /// Unity's is true only while the key is down.
        /// </summary>
        public static readonly HashSet<KeyCode> held = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Application
    {
        internal static readonly List<GameObject> scene = new();
        internal static readonly List<(float due, Action call)> invokes = new();
        internal static int steps;
        static bool quit;

        internal static void Print(string line) => Console.WriteLine($"{Time.time:0.00} {line}");

        public static void Quit()
        {
            Print("quit");
            quit = true;
        }

        public static void Reset()   // an empty scene at time 0, as between tests
        {
            scene.Clear();
            invokes.Clear();
            Input.held.Clear();
            steps = 0;
            quit = false;
        }

        public static void Run(float until, bool realTime = false)   // Unity's fixed-step loop, until the quit or the game time given
        {
            while (!quit && Time.time < until)
            {
                foreach (var script in scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                {
                    if (!script.gameObject.activeSelf) continue;
                    if (!script.started) script.Call("Start");
                    script.started = true;
                    script.Call("FixedUpdate");
                }
                foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
                {
                    invokes.Remove(invoke);
                    invoke.call();
                }
                steps++;
                if (!realTime) continue;
                Thread.Sleep(20);
                while (!Console.IsInputRedirected && Console.KeyAvailable) Input.held.Add((KeyCode)Console.ReadKey(true).Key);
            }
        }
    }
}
