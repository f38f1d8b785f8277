using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Camera script: shows the box of the BrBounds object last clicked, its twelve edges as GL lines
/// after each render and its dimensions on screen. Corners come in BrBounds' order: top front
/// right, front left, back left, back right, then the same four at the bottom.
/// </summary>
[Serializable]
public class BoundBox : MonoBehaviour
{
	private Array corners;

	public virtual void drawBox(BrBounds box)
	{
		corners = box.Corners();
	}

	private Vector3 Corner(int i)
	{
		return (Vector3)corners[i];
	}

	public virtual void OnPostRender()
	{
		if (corners == null)
			return;
		drawWires.CreateLineMaterial();
		drawWires.lineMaterial.SetPass(0);
		GL.Begin(GL.LINES);
		GL.Color(new Color(1f, 1f, 0f, 1f));
		for (int i = 0; i < 4; i++)
		{
			// An edge of the top, the bottom edge under it, and the upright between them.
			int next = (i + 1) % 4;
			GL.Vertex(Corner(i));
			GL.Vertex(Corner(next));
			GL.Vertex(Corner(i + 4));
			GL.Vertex(Corner(next + 4));
			GL.Vertex(Corner(i));
			GL.Vertex(Corner(i + 4));
		}
		GL.End();
	}

	public virtual void OnGUI()
	{
		if (corners == null)
			return;
		GUI.Label(new Rect(20f, 40f, 600f, 20f), string.Format("width {0:0.00}  height {1:0.00}  depth {2:0.00}",
			Vector3.Distance(Corner(0), Corner(1)), Vector3.Distance(Corner(0), Corner(4)), Vector3.Distance(Corner(0), Corner(3))));
	}

	public virtual void Main()
	{
	}
}
