// The host: sets the host settings, builds level 0 and loads it, then takes one command a line from
// standard input for the visitor's mouse and the web page (the README lists them).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// root is the folder of the running program; the data folder, the web folder and the preferences
// file are all placed beside it.
string root = AppContext.BaseDirectory;
Application.absoluteURL = "http://localhost/index.html";
Application.dataPath = Path.Combine(root, "data");
Host.webFolder = Path.Combine(root, "web");
Host.prefsFile = Path.Combine(root, "PlayerPrefs.txt");
// Only one level is registered, so it takes index 0 and LoadLevel(0) picks Props.Level0.
Host.AddLevel("start", Props.Level0);
Application.LoadLevel(0);
// One frame runs before any command, so the enabled scripts of the new level have had Start and a
// first Update and OnGUI.
Host.Frame();

string line;
// ReadLine gives null at the end of input, and that ends the host.
while ((line = Console.ReadLine()) != null)
{
	// RemoveEmptyEntries lets words be separated by several spaces; a blank line gives no words
	// and is skipped.
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (word.Length == 0)
		continue;
	try
	{
		switch (word[0])
		{
			case "frames": Host.Frame(int.Parse(word[1])); break;
			// gui queues a click at a GUI point and runs one frame, so the OnGUI control under
			// that point takes it; click runs no frame and sends OnMouseDown straight to the named
			// object.
			case "gui": Host.Click(Number(word[1]), Number(word[2])); Host.Frame(); break;
			case "click": Find(Rest(1)).SendMessage("OnMouseDown"); break;
			case "drag": Host.Drag(Number(word[1]), Number(word[2])); Host.Frame(); break;
			case "wheel": Host.Wheel(Number(word[1])); Host.Frame(); break;
			// With "page a b c d", object a gets message b with the argument "c d"; with only
			// three words the argument is null.
			case "page": Find(word[1]).SendMessage(word[2], word.Length > 3 ? Rest(3) : null); break;
			case "screen": Host.drawn.ForEach(Console.WriteLine); Host.lines.ForEach(Console.WriteLine); break;
			case "show": Show(Find(Rest(1))); break;
			default: Console.WriteLine("commands: frames N, gui X Y, click NAME, drag DX DY, wheel D, page OBJECT METHOD [ARG], screen, show NAME"); break;
		}
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
	{
		Console.WriteLine("? " + line);
	}
}

// The words from the i-th on: a name or a page argument may hold spaces.
string Rest(int i) => string.Join(" ", line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(i));

// The invariant culture makes "0.5" parse the same whatever the machine's locale.
float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException(name);

void Show(GameObject go)
{
	Console.WriteLine(go.name + " at " + go.transform.position + " turned " + go.transform.eulerAngles + " tag " + go.tag);
	// GetComponentsInChildren also returns the children's components, so the filter keeps only the
	// object's own; behaviours and renderers also show whether they are enabled.
	foreach (Component c in go.transform.GetComponentsInChildren(typeof(Component)).Where(c => c.gameObject == go))
		Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b ? (b.enabled ? " on" : " off") : c is Renderer r ? (r.enabled ? " on" : " off") : ""));
	if (go.renderer)
		foreach (Material m in go.renderer.materials)
			Console.WriteLine("  material " + m.name + ": shader " + m.shader.name + ", texture " + (m.mainTexture ? m.mainTexture.name : "none") + " scale " + m.mainTextureScale + ", colour " + m.color);
	MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
	if (filter && filter.mesh)
	{
		Vector3[] v = filter.mesh.vertices;
		// Size is the extent of the vertices on each axis: a box made with size (1, 2, 0.5) has
		// vertices at x ±0.5, y ±1, z ±0.25, so it prints (1, 2, 0.5).
		Console.WriteLine("  mesh " + v.Length + " vertices, size " + new Vector3(v.Max(p => p.x) - v.Min(p => p.x), v.Max(p => p.y) - v.Min(p => p.y), v.Max(p => p.z) - v.Min(p => p.z)));
	}
}
