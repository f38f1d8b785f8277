/*
 * Builds, under the given object, a new child GameObject whose MeshFilter shows a fresh mesh, and
 * SetVertices hands a vertex array to that mesh while keeping the array in vertices.
 */
using System;
using UnityEngine;

[Serializable]
public class Outline
{
    public Color color;
    public Vector3[] vertices;
    private Mesh wireMesh;
    public Outline(GameObject go)
    {
        GameObject gameObject = new GameObject();
        gameObject.transform.parent = go.transform;
        wireMesh = new Mesh();
        gameObject.AddComponent(typeof(MeshFilter));
        ((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).mesh = wireMesh;
    }
    public virtual void SetVertices(Vector3[] vert)
    {
        vertices = vert;
        wireMesh.vertices = vert;
    }
}
