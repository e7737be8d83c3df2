// Stands in for the Unity engine's player loop, which the host drives frame by frame: Awake when a
// script is added, Start before its first Update, then FixedUpdate, Update and the coroutines whose
// wait in game time is over.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        private static readonly List<(IEnumerator routine, double resumeAt)> coroutines = new List<(IEnumerator, double)>();
        private static double time;

        /// <summary>
        /// Set by Application.Quit: the run has ended and no frame runs any more.
        /// </summary>
        public static bool hasQuit { get; private set; }

        /// <summary>
        /// Drops every object, script and coroutine, so that a new scene starts a new run.
        /// </summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            scripts.Clear();
            coroutines.Clear();
            time = 0;
            hasQuit = false;
        }

        public static void RunFrame(float deltaTime)
        {
            if (hasQuit)
            {
                return;
            }
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (MonoBehaviour script in scripts.ToList())
            {
                if (IsRunning(script) && !script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            SendToStarted("FixedUpdate");
            SendToStarted("Update");
            foreach (var waiting in coroutines.Where(coroutine => coroutine.resumeAt <= time).ToList())
            {
                coroutines.Remove(waiting);
                StartCoroutine(waiting.routine);
            }
        }

        internal static void Add(MonoBehaviour script)
        {
            scripts.Add(script);
            Send(script, "Awake");
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds waitForSeconds ? waitForSeconds.seconds : 0;
                coroutines.Add((routine, time + wait));
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour script in scripts.ToList())
            {
                Send(script, "OnApplicationQuit");
            }
            hasQuit = true;
        }

        private static bool IsRunning(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeInHierarchy;
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour script in scripts.ToList())
            {
                if (IsRunning(script) && script.started)
                {
                    Send(script, message);
                }
            }
        }

        private static void Send(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, null);
        }
    }
}
