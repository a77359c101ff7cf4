// Stands in for the Unity engine's Component, Behaviour, MonoBehaviour and WaitForSeconds: a plain
// replacement, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        internal bool Live => enabled && gameObject.InScene;
    }

    public class MonoBehaviour : Behaviour
    {
        readonly List<(IEnumerator routine, int frame, float until)> routines = new List<(IEnumerator, int, float)>();
        readonly List<(string method, float at)> invokes = new List<(string, float)>();

        public static void print(object message) => Debug.Log(message);

        /// <summary>
        /// Runs the routine to its first yield; it goes on in a later frame, after Update, once its
        /// WaitForSeconds (or, for null, nothing) has passed.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            try
            {
                // In this stub a yield other than WaitForSeconds resumes the next frame, while
                // Unity waits for a nested routine or other yield instruction.
                if (routine.MoveNext())
                    routines.Add((routine, Time.frameCount, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        public void StopAllCoroutines() => routines.Clear();

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time));

        internal void RunDue()
        {
            foreach (var routine in routines.ToArray())
                if (routine.frame < Time.frameCount && Time.time >= routine.until && routines.Remove(routine))
                    StartCoroutine(routine.routine);
            foreach (var invoke in invokes.ToArray())
                if (Time.time >= invoke.at && invokes.Remove(invoke))
                    Application.Message(this, invoke.method);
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
}
