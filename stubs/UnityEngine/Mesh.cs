// Stand-in for Unity's Mesh, MeshFilter, MeshRenderer and SkinnedMeshRenderer: vertex data only.
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] verticesValue = new Vector3[0];
        Vector2[] uvValue = new Vector2[0];
        internal MeshFilter owner;

        public Mesh()
        {
            name = "";
        }

        // Getters hand out copies, as in Unity; setting the vertices recomputes the bounds.
        public Vector3[] vertices
        {
            get { return (Vector3[])verticesValue.Clone(); }
            set
            {
                verticesValue = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                RecalculateBounds();
            }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])uvValue.Clone(); }
            set { uvValue = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public Bounds bounds { get; set; }

        void RecalculateBounds()
        {
            if (verticesValue.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = verticesValue[0], max = verticesValue[0];
            foreach (Vector3 v in verticesValue)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        internal Mesh Copy()
        {
            Mesh copy = new Mesh();
            copy.name = name + " Instance";
            copy.verticesValue = (Vector3[])verticesValue.Clone();
            copy.uvValue = (Vector2[])uvValue.Clone();
            copy.bounds = bounds;
            return copy;
        }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField]
        Mesh m_Mesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

        // The first read gives this filter its own copy of the shared mesh (or a new mesh when
        // there is none) and makes that copy the shared mesh, as Unity does.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null || !ReferenceEquals(sharedMesh.owner, this))
                {
                    sharedMesh = sharedMesh == null ? new Mesh() : sharedMesh.Copy();
                    sharedMesh.owner = this;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                if (value != null) value.owner = this;
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
