// Plain stand-in for the Unity engine.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>The host's hooks that Unity keeps to itself: run a frame, clear the scene, send messages.</summary>
    public static class Engine
    {
        internal static int building;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Runs one frame of dt seconds with the given keys pressed: Start, Update, then coroutines.</summary>
        public static void Frame(float dt, params KeyCode[] keys)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            Input.down = keys;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject root in GameObject.roots.ToArray()) scripts.AddRange(root.GetComponentsInChildren<MonoBehaviour>());
            foreach (MonoBehaviour b in scripts)
            {
                if (!b || !b.gameObject.activeInHierarchy) continue;
                if (!b.started) { b.started = true; Send(b, "Start"); }
                Send(b, "Update");
            }
            foreach (MonoBehaviour b in scripts)
                if (b && b.gameObject.activeInHierarchy) b.StepRoutines();
            Input.down = new KeyCode[0];
        }

        /// <summary>Destroys every object in the scene and restores the sound settings, as a new start would.</summary>
        public static void Reset()
        {
            foreach (GameObject root in GameObject.roots.ToArray()) Object.Destroy(root);
            AudioListener.volume = 1;
            AudioListener.pause = false;
        }

        internal static void Propagate(GameObject go, bool on)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b || go.activeInHierarchy != on) continue;
                if (on) Wake(b);
                else { Send(b, "OnDisable"); b.routines.Clear(); }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Propagate(child.gameObject, on);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        /// <summary>Calls the most derived method of that name, public or not, if the script has one.</summary>
        internal static void Send(MonoBehaviour b, string name)
        {
            string key = b.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (System.Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
