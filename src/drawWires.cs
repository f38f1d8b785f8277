/*
 * Draws outline wires for a set of objects after the camera renders. init stores each object's
 * mesh vertices and its outline color. OnPostRender then moves those vertices into world space
 * each frame and joins them in order with GL lines, closing each loop back to its first vertex.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class drawWires : MonoBehaviour
{
	public Material letterMaterial;
	
	public Font Font1;
	
	private float alpha;
	
	[NonSerialized]
	public static Material lineMaterial;
	
	private Array[] outlineObj;
	
	private Color[] outlineCol;
	
	private GameObject[] svgObj;

	
	
	/// <summary>
	/// The material is created lazily, only once, and is hidden and not saved.
	/// </summary>
	public static void CreateLineMaterial()
	{
		if (!lineMaterial)
		{
			lineMaterial = new Material("Shader \"Lines/Colored Blended\" {" + "SubShader { Pass { " + "    Blend SrcAlpha OneMinusSrcAlpha " + "    ZWrite Off Cull Off Fog { Mode Off } " +
				"    BindChannels {" + "      Bind \"vertex\", vertex Bind \"color\", color }" + "} } }");
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	
	public virtual void OnPostRender()
	{
		// Nothing is drawn until init has been given a non-null array.
		if (outlineObj == null)
			return;
 
		CreateLineMaterial();
		lineMaterial.SetPass(0);
		// This color is replaced by each object's own color before any vertex is sent.
		GL.Color(new Color(0f,1f,0f,0.5f));
		GL.Begin(GL.LINES);
		for (int i = 0; i < outlineObj.Length; i++)
		{
			GL.Color(outlineCol[i]);
			Vector3[] points = (Vector3[])outlineObj[i].ToBuiltin(typeof(Vector3));
			for (int j = 0; j < points.Length; j++) {
				// Vertices are transformed every frame, so the wires follow the objects while the
				// shapes stay as they were at init.
				points[j] = svgObj[i].transform.TransformPoint(points[j]);
			}
			int len = points.Length;
			for(int n = 0; n < len; n++) {
				GL.Vertex(points[n]);
				// GL.LINES takes vertex pairs. The modulo joins the last vertex to the first, so 4
				// points give 4 segments.
				GL.Vertex(points[(n + 1) % len]);
			}
		}
		GL.End();
	}
	
   	public virtual void Update()
    {
    }
    
    public virtual void init(GameObject[] svgobjects)
    {
    	if (svgobjects == null)
    	{
    		outlineObj = null;
    	}
    	else
    	{
    		// A copy of the array, so later changes to the caller's array do not change which
    		// objects are drawn.
    		svgObj = (GameObject[])svgobjects.Clone();
    		int len = svgobjects.Length;
			outlineObj = new Array[len];
    		outlineCol = new Color[len];
    		Debug.Log("wires");
    		for (int i = 0; i < len; i++)
    		{
    			outlineObj[i] = (Array)(System.Array)((MeshFilter)svgobjects[i].GetComponent(typeof(MeshFilter))).mesh.vertices;
    			// Each object needs an "outline" component with a color, read through late
    			// binding.
    			outlineCol[i] = (Color)UnityRuntimeServices.GetProperty(svgobjects[i].GetComponent("outline"), "color");
    		}
    	}
    }
	
	public virtual void Main()
	{
	}
}
