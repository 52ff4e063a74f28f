// Plain stand-in for the Unity engine.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    /// <summary>A script: gets Awake, OnEnable, Start, Update and OnDisable by name, and runs coroutines.</summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal readonly List<Routine> routines = new List<Routine>();

        internal class Routine
        {
            public IEnumerator body;
            public string name;
            public float wakeAt;
            public int steppedFrame;
        }

        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// This returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine that can
        /// be yielded or passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Start(routine, null); }

        public void StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Start((IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }

        /// <summary>Nothing here is started with Invoke, so there is nothing to cancel.</summary>
        public void CancelInvoke(string methodName) { }

        void Start(IEnumerator body, string name)
        {
            Routine r = new Routine { body = body, name = name };
            routines.Add(r);
            Step(r);
        }

        internal void StepRoutines()
        {
            foreach (Routine r in routines.ToArray())
                if (r.steppedFrame != Time.frameCount && Time.time >= r.wakeAt) Step(r);
        }

        void Step(Routine r)
        {
            r.steppedFrame = Time.frameCount;
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds resumes on the next frame here. Unity
            // waits for a yielded IEnumerator or Coroutine to finish.
            r.wakeAt = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
