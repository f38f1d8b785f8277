using System;
using UnityEngine;

/// <summary>
/// Rescales the object's mesh to an image's aspect: x by ratio.x and y by ratio.y, always from the
/// vertices the mesh had at the first call, so calls don't compound.
/// </summary>
[Serializable]
public class Bendmod2 : MonoBehaviour
{
	private Vector3[] firstVertices;

	public virtual void meshscale(Vector3 ratio)
	{
		Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
		if (firstVertices == null)
			firstVertices = mesh.vertices;
		Vector3[] scaled = new Vector3[firstVertices.Length];
		for (int i = 0; i < scaled.Length; i++)
			scaled[i] = new Vector3(firstVertices[i].x * ratio.x, firstVertices[i].y * ratio.y, firstVertices[i].z);
		mesh.vertices = scaled;
	}

	public virtual void Main()
	{
	}
}
