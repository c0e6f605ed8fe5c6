// Stand-in for Unity's Mesh and MeshFilter (UnityEngine): vertex, normal, uv and per-submesh triangle arrays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector3[] verts = new Vector3[0];
        private Vector3[] norms = new Vector3[0];
        private Vector2[] uvs = new Vector2[0];
        private List<int[]> submeshes = new List<int[]> { new int[0] };
        // Set when a mesh filter made this mesh as its own copy (MeshFilter.mesh).
        internal MeshFilter instanceOwner;

        public Mesh() { }

        internal Mesh Copy()
        {
            var m = new Mesh
            {
                verts = (Vector3[])verts.Clone(),
                norms = (Vector3[])norms.Clone(),
                uvs = (Vector2[])uvs.Clone(),
                submeshes = new List<int[]>()
            };
            foreach (var s in submeshes) m.submeshes.Add((int[])s.Clone());
            m.name = name;
            return m;
        }

        public Vector3[] vertices
        {
            get => (Vector3[])verts.Clone();
            set => verts = value == null ? new Vector3[0] : (Vector3[])value.Clone();
        }

        public Vector3[] normals
        {
            get => (Vector3[])norms.Clone();
            set => norms = value == null ? new Vector3[0] : (Vector3[])value.Clone();
        }

        public Vector2[] uv
        {
            get => (Vector2[])uvs.Clone();
            set => uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone();
        }

        // Setting triangles makes the mesh a single submesh, as in Unity.
        public int[] triangles
        {
            get
            {
                var all = new List<int>();
                foreach (var s in submeshes) all.AddRange(s);
                return all.ToArray();
            }
            set
            {
                var tris = value == null ? new int[0] : (int[])value.Clone();
                foreach (var i in tris)
                    if (i < 0 || i >= verts.Length)
                    {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                        return;
                    }
                submeshes = new List<int[]> { tris };
            }
        }

        public int subMeshCount => submeshes.Count;

        public int[] GetTriangles(int submesh)
        {
            if (submesh < 0 || submesh >= submeshes.Count)
                throw new IndexOutOfRangeException("Mesh.GetTriangles: submesh index out of bounds.");
            return (int[])submeshes[submesh].Clone();
        }
    }

    public class MeshFilter : Component
    {
        private Mesh shared;

        public MeshFilter() { }

        // Like Unity: the first read gives this filter its own copy (a new empty mesh when none is set).
        public Mesh mesh
        {
            get
            {
                if (shared == null || shared.instanceOwner != this)
                {
                    // The copy keeps the shared mesh's name unchanged here, while Unity names the
                    // copy it makes for MeshFilter.mesh with " Instance" appended.
                    shared = shared == null ? new Mesh() : shared.Copy();
                    shared.instanceOwner = this;
                }
                return shared;
            }
            set
            {
                shared = value;
                if (value != null && value.instanceOwner == null) value.instanceOwner = this;
            }
        }
    }
}
