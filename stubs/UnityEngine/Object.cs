// Plain stand-in for the Unity engine: it lets the game's scripts run and renders nothing.
namespace UnityEngine
{
    /// <summary>Base of engine objects. A destroyed object equals null and is false, as in Unity.</summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b) { return Dead(a) && Dead(b) || ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            if (Dead(obj)) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Engine.Propagate(go, false);
                go.transform.SetParent(null);
                GameObject.roots.Remove(go);
                go.Kill();
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && c.gameObject.activeInHierarchy) Engine.Send(b, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        /// <summary>Builds a fresh copy of a prefab loaded by Resources.Load, optionally under a parent.</summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            GameObject prefab = original as GameObject;
            return View.Build(prefab.name, prefab.view, parent) as T;
        }
    }
}
