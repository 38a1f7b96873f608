// Stand-in for the Unity engine's UnityEngine.Object: names, destruction at the end of the frame,
// Instantiate (a copy of the object tree with its components' fields) and Unity's null test for
// destroyed objects.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public override int GetHashCode() { return id; }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        internal virtual bool IsAlive() { return !destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || !x.IsAlive();
            bool yNull = ReferenceEquals(y, null) || !y.IsAlive();
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return exists != null; }

        public static Object Instantiate(Object original)
        {
            return Engine.Copy(original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Engine.Copy(original);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Copy(original);
        }

        /// <summary>Destroyed at the end of the current frame, as Unity does.</summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) Engine.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!ReferenceEquals(obj, null)) Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = (target as GameObject) ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }
    }
}
