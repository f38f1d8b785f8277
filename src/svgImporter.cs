using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Downloads an SVG drawing and makes a child of this object for each polygon, rect and path of
/// straight segments: tagged "svg", with a mesh of the outline's points in order (SVG's y turned
/// up, triangles fanned from the first point), a renderer in the fill colour, a collider so clicks
/// reach it, and an outline component in the stroke colour.
/// </summary>
[Serializable]
public class svgImporter : MonoBehaviour
{
	public virtual IEnumerator importData(string url)
	{
		WWW download = new WWW(url);
		yield return download;
		if (download.error != null)
		{
			Debug.Log("svg not loaded: " + download.error);
			yield break;
		}
		XDocument svg = XDocument.Load(XmlReader.Create(new StringReader(download.text), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }));
		int n = 0;
		foreach (XElement shape in svg.Descendants())
		{
			List<Vector2> points = Points(shape);
			if (points == null || points.Count < 3)
				continue;
			GameObject child = new GameObject((string)shape.Attribute("id") ?? shape.Name.LocalName + n++);
			child.tag = "svg";
			child.transform.position = transform.position;
			child.transform.rotation = transform.rotation;
			child.transform.parent = transform;
			Vector3[] vertices = new Vector3[points.Count];
			int[] triangles = new int[3 * (points.Count - 2)];
			for (int i = 0; i < points.Count; i++)
				vertices[i] = new Vector3(points[i].x, -points[i].y, 0f);
			for (int i = 1; i + 1 < points.Count; i++)
			{
				triangles[3 * i - 2] = i;
				triangles[3 * i - 1] = i + 1;
			}
			Mesh mesh = new Mesh();
			mesh.vertices = vertices;
			mesh.triangles = triangles;
			((MeshFilter)child.AddComponent(typeof(MeshFilter))).mesh = mesh;
			Material fill = new Material(Shader.Find("Diffuse"));
			fill.color = Colour(shape, "fill", "black");
			((Renderer)child.AddComponent(typeof(Renderer))).materials = new Material[] { fill };
			child.AddComponent(typeof(Collider));
			((outline)child.AddComponent(typeof(outline))).color = Colour(shape, "stroke", "none");
		}
	}

	/// <summary>The shape's outline, or null for an element that is no polygon, rect or straight path.</summary>
	private static List<Vector2> Points(XElement shape)
	{
		string name = shape.Name.LocalName;
		if (name == "rect")
		{
			float x = Number(shape, "x"), y = Number(shape, "y"), w = Number(shape, "width"), h = Number(shape, "height");
			return new List<Vector2> { new Vector2(x, y), new Vector2(x + w, y), new Vector2(x + w, y + h), new Vector2(x, y + h) };
		}
		if (name != "polygon" && name != "path")
			return null;
		MatchCollection tokens = Regex.Matches((string)shape.Attribute(name == "path" ? "d" : "points") ?? "", @"-?(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?|[A-Za-z]");
		List<Vector2> points = new List<Vector2>();
		Vector2 at = Vector2.zero, start = at;
		char command = name == "path" ? 'M' : 'L';
		for (int i = 0; i < tokens.Count; )
		{
			string token = tokens[i].Value;
			if (char.IsLetter(token[0]))
			{
				if ("MLHVZmlhvz".IndexOf(token[0]) < 0)
					return null;
				command = token[0];
				i++;
				if (char.ToUpper(command) == 'Z')
					at = start;
				continue;
			}
			bool relative = char.IsLower(command);
			float a = Parse(tokens[i++].Value);
			switch (char.ToUpper(command))
			{
				case 'H':
					at.x = relative ? at.x + a : a;
					break;
				case 'V':
					at.y = relative ? at.y + a : a;
					break;
				default:
					float b = i < tokens.Count ? Parse(tokens[i++].Value) : 0f;
					at = relative ? new Vector2(at.x + a, at.y + b) : new Vector2(a, b);
					break;
			}
			// Pairs after a move are lines.
			if (char.ToUpper(command) == 'M')
			{
				start = at;
				command = relative ? 'l' : 'L';
			}
			points.Add(at);
		}
		return points;
	}

	private static float Number(XElement shape, string attribute)
	{
		return Parse((string)shape.Attribute(attribute) ?? "0");
	}

	private static float Parse(string number)
	{
		return float.Parse(number, CultureInfo.InvariantCulture);
	}

	/// <summary>The element's colour attribute, or the nearest group's, as #rgb, #rrggbb, a name or none.</summary>
	private static Color Colour(XElement shape, string attribute, string otherwise)
	{
		XAttribute given = shape.AncestorsAndSelf().Select(e => e.Attribute(attribute)).FirstOrDefault(a => a != null);
		string value = given == null ? otherwise : given.Value.Trim();
		if (value == "none")
			return new Color(0f, 0f, 0f, 0f);
		System.Drawing.Color c = System.Drawing.ColorTranslator.FromHtml(value);
		return new Color(c.R / 255f, c.G / 255f, c.B / 255f, c.A / 255f);
	}

	public virtual void Main()
	{
	}
}
