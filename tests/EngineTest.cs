using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, as the engine is: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh world on a page other than the allowed one, with its own folders.</summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

	protected EngineTest()
	{
		Host.Reset();
		Application.absoluteURL = "http://localhost/index.html";
		Application.dataPath = Path.Combine(folder, "data");
		Host.webFolder = Path.Combine(folder, "web");
		Host.prefsFile = Path.Combine(folder, "prefs.txt");
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	protected static void Load(int level, int frames = 1)
	{
		Application.LoadLevel(level);
		Host.Frame(frames);
	}

	/// <summary>Clicks the last control drawn that fits, then runs the frame that takes the click.</summary>
	protected static void ClickOn(Func<Drawn, bool> control)
	{
		Drawn d = Host.drawn.Last(control);
		Host.Click(d.rect.x + 1, d.rect.y + 1);
		Host.Frame();
	}

	protected static void MouseDown(string name)
	{
		GameObject.Find(name).SendMessage("OnMouseDown");
		Host.Frame();
	}

	protected static Vector3 MeshSize(string name)
	{
		Vector3[] v = ((MeshFilter)GameObject.Find(name).GetComponent(typeof(MeshFilter))).mesh.vertices;
		return new Vector3(v.Max(p => p.x) - v.Min(p => p.x), v.Max(p => p.y) - v.Min(p => p.y), v.Max(p => p.z) - v.Min(p => p.z));
	}

	protected static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
	}

	/// <summary>A file that starts as a PNG of that size does: its header is all the stand-in reads.</summary>
	protected static void Png(string path, int width, int height)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		byte[] header = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R',
			(byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width, (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height };
		File.WriteAllBytes(path, header);
	}
}
