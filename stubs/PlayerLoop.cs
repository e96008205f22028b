// Stand-in for the Unity engine: the player loop, its clock, the pointer and the player's log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host calls: each frame wakes and starts new scripts, runs one physics step of
    /// Time.fixedDeltaTime with the FixedUpdates before it, then the Updates and coroutines.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<(MonoBehaviour owner, Stack<IEnumerator> stack)> coroutines = new List<(MonoBehaviour, Stack<IEnumerator>)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<IEnumerator, float> waits = new Dictionary<IEnumerator, float>();
        private static int frames;

        /// <summary>Empties the scene and sets the clock and the pointer back, for a new start.</summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            coroutines.Clear();
            waits.Clear();
            frames = 0;
            Time.time = 0;
            Input.SetPointer(Vector3.zero);
            Input.SetButton(false);
        }

        public static void RunFrame()
        {
            Send("Awake", b => !b.awoken, b => b.awoken = true);
            Send("Start", b => b.awoken && !b.started, b => b.started = true);
            Send("FixedUpdate", b => b.started, b => { });
            // Exactly one physics step runs per frame, unlike Unity, which runs zero or more
            // FixedUpdates per frame depending on elapsed time.
            Physics2D.Step();
            Send("Update", b => b.started, b => { });
            StepCoroutines();
            Input.EndFrame();
            Time.time = ++frames * Time.fixedDeltaTime;
        }

        private static void Send(string message, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> mark)
        {
            var behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours)
            {
                if (!due(behaviour) || !behaviour.gameObject.activeInHierarchy || behaviour.gameObject.destroyed)
                {
                    continue;
                }
                mark(behaviour);
                var type = behaviour.GetType();
                if (!messages.TryGetValue((type, message), out var method))
                {
                    method = messages[(type, message)] = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                }
                try
                {
                    method?.Invoke(behaviour, null);
                }
                catch (TargetInvocationException e)
                {
                    // As in Unity, a script's exception is logged and the loop goes on.
                    Debug.Log($"{e.InnerException} ({behaviour.gameObject.name}.{message})");
                }
            }
        }

        private static void StepCoroutines()
        {
            // A new coroutine first moves on here, after all Updates, unlike Unity, which runs it
            // to its first yield inside StartCoroutine.
            foreach (var (owner, stack) in coroutines.ToList())
            {
                if (!owner.gameObject.activeInHierarchy || owner.gameObject.destroyed)
                {
                    coroutines.Remove((owner, stack));
                    continue;
                }
                var top = stack.Peek();
                if (waits.TryGetValue(top, out var until) && Time.time < until)
                {
                    continue;
                }
                waits.Remove(top);
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        coroutines.Remove((owner, stack));
                    }
                }
                else if (top.Current is WaitForSeconds wait)
                {
                    waits[top] = Time.time + wait.seconds;
                }
                else if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;

        /// <summary>The loop's own clock since start.</summary>
        public static float time { get; internal set; }
        /// <summary>
        /// This equals the loop's clock, unlike Unity, where it is real time and keeps running
        /// between frames.
        /// </summary>
        public static float realtimeSinceStartup => time;
    }

    public static class Input
    {
        private static bool held;
        private static bool down;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>True on the one frame the button goes down.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 ever reads as pressed, unlike Unity's three mouse buttons.
            return button == 0 && down;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        /// <summary>The host's pointer.</summary>
        public static void SetPointer(Vector3 position)
        {
            mousePosition = position;
        }

        /// <summary>The host's left button.</summary>
        public static void SetButton(bool pressed)
        {
            down = pressed && !held;
            held = pressed;
        }

        internal static void EndFrame()
        {
            down = false;
        }
    }

    /// <summary>The player's log goes to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.Error.WriteLine(format, args);
        }
    }
}
