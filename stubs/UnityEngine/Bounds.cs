// Stand-in for Unity's Bounds.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Bounds, it exposes no center or extents.
    /// </summary>
    public struct Bounds
    {
        Vector3 centerValue;
        Vector3 extentsValue;

        public Bounds(Vector3 center, Vector3 size)
        {
            centerValue = center;
            extentsValue = size * 0.5f;
        }

        public Vector3 size { get { return extentsValue * 2f; } set { extentsValue = value * 0.5f; } }

    }
}
