/*
 * Shatters the object's mesh into one physics object per triangle when the player touches it. A
 * trigger contact runs the slow-motion version and a solid collision runs the normal one, and
 * isSplitting lets only the first contact of either kind start a split. Each piece copies its
 * triangle's positions, normals and UVs plus the submesh material, gets an explosion push and is
 * destroyed after five to ten seconds. The original renderer is hidden at once, and the object is
 * destroyed 0.8 seconds later, after the time scale is set back to 1.
 */
using UnityEngine;
using System.Collections;

public class SplitMeshIntoTriangles : MonoBehaviour {

    IEnumerator SplitMesh()
    {
        MeshFilter MF = GetComponent<MeshFilter>();
        MeshRenderer MR = GetComponent<MeshRenderer>();
        Mesh M = MF.mesh;

        Vector3[] verts = M.vertices;
        Vector3[] normals = M.normals;
        Vector2[] uvs = M.uv;

        // Triangles are read per submesh so that each piece can use the material at the same
        // submesh index.
        for (int submesh = 0; submesh < M.subMeshCount; submesh++)
        {
            int[] indices = M.GetTriangles(submesh);

            for (int i = 0; i < indices.Length; i += 3)
            {
                Vector3[] newVerts = new Vector3[3];
                Vector3[] newNormals = new Vector3[3];
                Vector2[] newUvs = new Vector2[3];
                for (int n = 0; n < 3; n++)
                {
                    int index = indices[i + n];
                    newVerts[n] = verts[index];
                    newUvs[n] = uvs[index];
                    newNormals[n] = normals[index];
                }

                Mesh mesh = new Mesh();
                mesh.vertices = newVerts;
                mesh.normals = newNormals;
                mesh.uv = newUvs;

                // Listing the triangle in both windings makes it visible from both sides, so a
                // piece stays drawn when it flips over.
                mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };

                // i restarts for each submesh, so piece names can repeat across submeshes.
                GameObject GO = new GameObject("Triangle " + (i / 3));
                GO.transform.position = transform.position;
                GO.transform.rotation = transform.rotation;
                GO.AddComponent<MeshRenderer>().material = MR.materials[submesh];
                GO.AddComponent<MeshFilter>().mesh = mesh;
                GO.AddComponent<BoxCollider>();
                Rigidbody RB = GO.AddComponent<Rigidbody>();
                // Every piece starts at the parent's position and rotation with its vertices in
                // local space. The force of 100 with radius 30 is centred on that same position.
                RB.AddExplosionForce(100, transform.position, 30);

                // Each piece lives for a random 5 to 10 seconds, so the debris disappears
                // gradually.
                Destroy(GO, 5 + Random.Range(0.0f, 5.0f));
            }
        }

        MR.enabled = false;

        yield return new WaitForSeconds(0.8f);

        Time.timeScale = 1;

        Destroy(gameObject);
    }

    IEnumerator SplitMeshSlowMotion()
    {
        MeshFilter MF = GetComponent<MeshFilter>();
        MeshRenderer MR = GetComponent<MeshRenderer>();
        Mesh M = MF.mesh;

        Vector3[] verts = M.vertices;
        Vector3[] normals = M.normals;
        Vector2[] uvs = M.uv;

        for (int submesh = 0; submesh < M.subMeshCount; submesh++)
        {
            int[] indices = M.GetTriangles(submesh);

            for (int i = 0; i < indices.Length; i += 3)
            {
                Vector3[] newVerts = new Vector3[3];
                Vector3[] newNormals = new Vector3[3];
                Vector2[] newUvs = new Vector2[3];
                for (int n = 0; n < 3; n++)
                {
                    int index = indices[i + n];
                    newVerts[n] = verts[index];
                    newUvs[n] = uvs[index];
                    newNormals[n] = normals[index];
                }

                Mesh mesh = new Mesh();
                mesh.vertices = newVerts;
                mesh.normals = newNormals;
                mesh.uv = newUvs;

                mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };

                GameObject GO = new GameObject("Triangle " + (i / 3));
                GO.transform.position = transform.position;
                GO.transform.rotation = transform.rotation;
                GO.AddComponent<MeshRenderer>().material = MR.materials[submesh];
                GO.AddComponent<MeshFilter>().mesh = mesh;
                GO.AddComponent<BoxCollider>();
                Rigidbody RB = GO.AddComponent<Rigidbody>();
                RB.AddExplosionForce(100, transform.position, 30);

                Destroy(GO, 5 + Random.Range(0.0f, 5.0f));
            }
        }

        MR.enabled = false;

        Time.timeScale = 0.1f;

        // WaitForSeconds counts scaled time, so at a time scale of 0.1 this 0.8 second wait lasts
        // about 8 real seconds.
        yield return new WaitForSeconds(0.8f);

        Time.timeScale = 1;

        Destroy(gameObject);
    }

    bool isSplitting;

    void OnTriggerEnter(Collider other)
    {
        // Only a collider tagged Player starts a split, and the flag blocks any later trigger or
        // collision.
        if (!isSplitting && other.GetComponent<Collider>().tag == "Player")
        {
            isSplitting = true;
            StartCoroutine(SplitMeshSlowMotion());
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if(!isSplitting && collision.gameObject.tag=="Player")
        {
            isSplitting = true;
            StartCoroutine(SplitMesh());
        }
    }

}
