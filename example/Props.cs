// The host's part of level 0: its objects, built from src/'s classes as the scripts expect to find
// them, with placeholder art: boxes and quads of given sizes and blank named textures.
using System;
using System.Linq;
using UnityEngine;

public static class Props
{
	public static Texture2D Texture(string name, int width = 64, int height = 64)
	{
		// The texture is blank; its name is what the screen and show commands print for it.
		return new Texture2D(width, height) { name = name };
	}

	public static Texture2D[] Textures(string name, int count)
	{
		// Textures("icon", 3) gives three textures named icon0, icon1 and icon2.
		return Enumerable.Range(0, count).Select(i => Texture(name + i)).ToArray();
	}

	public static Material Material(string name, Texture texture = null)
	{
		// The texture may be left null for a plain material.
		return new Material(Shader.Find("Diffuse")) { name = name, mainTexture = texture };
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	/// <summary>An object at that spot with a box mesh of that size, a renderer of those materials and a collider.</summary>
	public static GameObject Box(string name, Vector3 at, Vector3 size, params Material[] materials)
	{
		// Half sizes put the object's position at the box centre: size (1, 2, 0.5) gives corners
		// at x ±0.5, y ±1, z ±0.25. The first four vertices are the top face and the last four the
		// bottom face, in the same turn.
		float x = size.x / 2, y = size.y / 2, z = size.z / 2;
		return Shape(name, at, materials, new Vector3(x, y, z), new Vector3(-x, y, z), new Vector3(-x, y, -z), new Vector3(x, y, -z),
			new Vector3(x, -y, z), new Vector3(-x, -y, z), new Vector3(-x, -y, -z), new Vector3(x, -y, -z));
	}

	/// <summary>A flat width by height quad facing along z.</summary>
	public static GameObject Quad(string name, Vector3 at, float width, float height, params Material[] materials)
	{
		float x = width / 2, y = height / 2;
		// The corners go lower left, lower right, upper right, upper left; a 1 by 1 quad has them
		// at ±0.5.
		return Shape(name, at, materials, new Vector3(-x, -y, 0f), new Vector3(x, -y, 0f), new Vector3(x, y, 0f), new Vector3(-x, y, 0f));
	}

	private static GameObject Shape(string name, Vector3 at, Material[] materials, params Vector3[] vertices)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		// The mesh gets vertices only and no triangles.
		Add<MeshFilter>(go).mesh = new Mesh { vertices = vertices };
		// Every shape gets a MeshFilter, then a Renderer with the given materials array, then a
		// Collider.
		Add<Renderer>(go).materials = materials;
		Add<Collider>(go);
		return go;
	}

	public static Camera MainCamera(Vector3 at)
	{
		GameObject go = new GameObject("Main Camera");
		go.transform.position = at;
		return Add<Camera>(go);
	}

	/// <summary>Level 0 as the web player first loads it.</summary>
	public static void Level0()
	{
		// The camera starts with no rotation, so Cameraorbit.init puts the centre 8 along its
		// view, at (0, 1.5, 0), and the orbit turns round that point.
		Camera camera = MainCamera(new Vector3(0f, 1.5f, -8f));
		Add<Cameraorbit>(camera.gameObject).distance = 8f;
		Add<DontDestroy>(camera.gameObject);
		Add<BoundBox>(camera.gameObject);
		Add<drawWires>(camera.gameObject);

		// SceneLoader, TextureManager and ColormenuBrowser are all given this one skin object.
		GUISkin skin = new GUISkin { name = "skin" };
		GameObject manager = new GameObject("Manager");
		SceneLoader loader = Add<SceneLoader>(manager);
		loader.skin1 = skin;
		loader.orbiticon = Texture("orbit");
		loader.icons = Textures("icon", 3);
		// Frame calls Start, Update and OnGUI only on enabled scripts, so this one stays idle
		// until something enables it.
		Add<introAnim>(manager).enabled = false;
		TextureManager textures = Add<TextureManager>(manager);
		textures.skin1 = skin;
		// These are new textures with the same names as the loader's icons, not the same objects.
		textures.icons = Textures("icon", 3);
		textures.prefIcons = new Texture[] { Texture("load"), Texture("save") };
		textures.floorpalette = Textures("floor", 4);
		textures.wallpalette = Textures("wall", 4);
		textures.loadingTexture = Texture("loading");
		textures.highlightShader = Shader.Find("Highlight");
		textures.highlightColor = new Color(1f, 0.8f, 0.2f, 1f);
		new GameObject("rotator");

		GameObject svg = new GameObject("svg");
		svg.transform.position = new Vector3(-3f, 3f, 2f);
		Add<svgImporter>(svg);
		Add<svgLoader>(svg).wireCamera = camera;

		// The cabinet is turned 90 degrees about y, so its 1 wide by 0.5 deep footprint lies along
		// the other axes.
		GameObject cabinet = Box("cabinet", new Vector3(2f, 1f, 0f), new Vector3(1f, 2f, 0.5f), Material("oak", Texture("oak")));
		cabinet.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		Add<BrBounds>(cabinet);
		GameObject shelf = new GameObject("shelf");
		shelf.transform.position = new Vector3(-2f, 0f, 0f);
		// The shelf object has a collider but no mesh or renderer; its boards are made at world
		// positions and then parented to it.
		Add<Collider>(shelf);
		Add<BrBounds>(shelf).colliderBased = false;
		Add<info>(shelf);
		Box("board1", new Vector3(-2f, 0.5f, 0f), new Vector3(1.2f, 0.05f, 0.3f), Material("pine")).transform.parent = shelf.transform;
		Box("board2", new Vector3(-2f, 1.2f, 0f), new Vector3(1.2f, 0.05f, 0.3f), Material("pine")).transform.parent = shelf.transform;

		Add<ToggleW>(Box("lamp", new Vector3(0f, 2.5f, 1f), new Vector3(0.3f, 0.3f, 0.3f), Material("glass")));

		// The same array goes to the sofa's renderer and to the colour menu's mat1.
		Material[] sofaCovers = { Material("seat"), Material("back") };
		Box("sofa", new Vector3(0f, 0.4f, 2f), new Vector3(2f, 0.8f, 0.9f), sofaCovers);
		ColormenuBrowser colours = Add<ColormenuBrowser>(new GameObject("colormenu"));
		colours.skin1 = skin;
		colours.oracal = Textures("oracal", 5);
		colours.mat1 = sofaCovers;
		colours.mCamera = camera;

		// The same array goes to the table's renderer and to the swapper's sourceMaterials;
		// targetMaterial holds one near-white textured material.
		Material[] tableTops = { Material("tabletop", Texture("plain")) };
		Box("table", new Vector3(1f, 0.4f, -1f), new Vector3(1f, 0.05f, 1f), tableTops);
		MultiMatSwap swap = Add<MultiMatSwap>(new GameObject("swapper"));
		swap.sourceMaterials = tableTops;
		swap.targetMaterial = new Material[] { new Material(Shader.Find("Marble")) { mainTexture = Texture("marble"), color = new Color(0.9f, 0.9f, 0.9f, 1f) } };

		// The poster quad is 1 by 1; Bendmod2.meshscale always scales from the first vertices, so
		// a ratio of (4, 1) gives x ±2 and y ±0.5.
		Add<Bendmod2>(Quad("plane111", new Vector3(0f, 1.5f, 3f), 1f, 1f, Material("poster", Texture("poster"))));
		// The panorama texture is 400 by 100, an aspect of 4 to 1.
		Add<rescaleTest>(new GameObject("rescaler")).tex = Texture("panorama", 400, 100);
	}
}
