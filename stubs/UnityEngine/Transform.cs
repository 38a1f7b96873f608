// Stand-in for Unity's Transform: the parent/children tree, local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
        public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
        public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotationValue = Quaternion.Euler(value); }
        }

        internal Vector3 lossyScale
        {
            get
            {
                if (parentValue == null) return localScaleValue;
                Vector3 p = parentValue.lossyScale;
                return new Vector3(p.x * localScaleValue.x, p.y * localScaleValue.y, p.z * localScaleValue.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentValue == null) return localPositionValue;
                Vector3 s = parentValue.lossyScale;
                Vector3 scaled = new Vector3(localPositionValue.x * s.x, localPositionValue.y * s.y, localPositionValue.z * s.z);
                return parentValue.position + RotateVector(parentValue.rotation, scaled);
            }
            set
            {
                if (parentValue == null) { localPositionValue = value; return; }
                Vector3 s = parentValue.lossyScale;
                Vector3 v = RotateVector(Inverse(parentValue.rotation), value - parentValue.position);
                localPositionValue = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
            }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : Multiply(parentValue.rotation, localRotationValue); }
            set { localRotationValue = parentValue == null ? value : Multiply(Inverse(parentValue.rotation), value); }
        }

        public Vector3 forward
        {
            get { return RotateVector(rotation, new Vector3(0, 0, 1)); }
            set { rotation = LookRotation(value, new Vector3(0, 1, 0)); }
        }

        /// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity.</summary>
        public Transform parent
        {
            get { return parentValue; }
            set
            {
                if (parentValue == value) return;
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                bool wasActive = gameObject.activeInHierarchy;
                if (parentValue != null) parentValue.children.Remove(this);
                else Engine.RemoveRoot(gameObject);
                parentValue = value;
                if (value != null) value.children.Add(this);
                else Engine.AddRoot(gameObject);
                Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
                localScaleValue = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                position = pos;
                rotation = rot;
                bool isActive = gameObject.activeInHierarchy;
                if (wasActive && !isActive) Engine.Deactivate(gameObject);
                else if (!wasActive && isActive) Engine.Activate(gameObject);
            }
        }

        public Transform root { get { return parentValue == null ? this : parentValue.root; } }

        public void Rotate(Vector3 eulerAngles)
        {
            localRotationValue = Multiply(localRotationValue, Quaternion.Euler(eulerAngles));
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotationValue = Multiply(localRotationValue, AngleAxis(angle, axis));
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.magnitude > 0) rotation = LookRotation(dir, new Vector3(0, 1, 0));
        }

        /// <summary>
        /// Enumerates a copy of the children, so reparenting inside a foreach cannot skip children,
        /// as Unity's index-based enumerator can.
        /// </summary>
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        internal static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        internal static Vector3 RotateVector(Quaternion q, Vector3 v)
        {
            Quaternion r = Multiply(Multiply(q, new Quaternion(v.x, v.y, v.z, 0)), Inverse(q));
            return new Vector3(r.x, r.y, r.z);
        }

        static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float len = axis.magnitude;
            if (len == 0) return Quaternion.identity;
            double half = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(half) / len;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>
        /// The up argument is never read, so roll is always zero; Unity's LookRotation uses up to
        /// set it.
        /// </summary>
        static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            // Yaw about y, then pitch about x: enough for the game's cameras and heads.
            float yaw = (float)(Math.Atan2(forward.x, forward.z) * 180.0 / Math.PI);
            float flat = (float)Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
            float pitch = (float)(-Math.Atan2(forward.y, flat) * 180.0 / Math.PI);
            return Quaternion.Euler(pitch, yaw, 0);
        }
    }
}
