using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs on level 0 that SceneLoader does not guard, and SceneLoader's own check.</summary>
public class Level0Tests : EngineTest
{
	[Fact]
	public void Clicking_a_box_object_shows_its_edges_and_dimensions()
	{
		Host.AddLevel("start", () =>
		{
			Props.Add<BoundBox>(Props.MainCamera(new Vector3(0f, 1f, -8f)).gameObject);
			GameObject cabinet = Props.Box("cabinet", new Vector3(2f, 1f, 0f), new Vector3(1f, 2f, 0.5f));
			// After this 90 degree turn, a world-aligned box of the cabinet would be 0.5 wide and
			// 1 deep, yet the expected text below keeps width 1 and depth 0.5.
			cabinet.transform.eulerAngles = new Vector3(0f, 90f, 0f);
			Props.Add<BrBounds>(cabinet);
			GameObject shelf = new GameObject("shelf");
			shelf.transform.position = new Vector3(-2f, 0f, 0f);
			Props.Add<BrBounds>(shelf).colliderBased = false;
			Props.Box("board1", new Vector3(-2f, 0.55f, 0f), new Vector3(1.2f, 0.1f, 0.3f)).transform.parent = shelf.transform;
			Props.Box("board2", new Vector3(-2f, 1.45f, 0f), new Vector3(1.2f, 0.1f, 0.3f)).transform.parent = shelf.transform;
		});
		Load(0);

		MouseDown("cabinet");
		Assert.Contains(Host.drawn, d => d.text == string.Format("width {0:0.00}  height {1:0.00}  depth {2:0.00}", 1f, 2f, 0.5f));
		// Twelve lines starting with "gl" match the twelve edges of one box.
		Assert.Equal(12, Host.lines.Count(l => l.StartsWith("gl")));

		// A group measures its child meshes from its pivot, which lies inside the box.
		MouseDown("shelf");
		// The boards span y 0.5 to 1.5, but the shelf pivot at y 0 is taken in, giving height 1.5
		// instead of 1.0. Width 1.2 and depth 0.3 are unchanged because the pivot sits at the
		// boards' centre in x and z.
		Assert.Contains(Host.drawn, d => d.text == string.Format("width {0:0.00}  height {1:0.00}  depth {2:0.00}", 1.2f, 1.5f, 0.3f));
	}

	private static void SvgLevel()
	{
		Host.AddLevel("start", () =>
		{
			Camera camera = Props.MainCamera(Vector3.zero);
			Props.Add<drawWires>(camera.gameObject);
			GameObject svg = new GameObject("svg");
			Props.Add<svgImporter>(svg);
			Props.Add<svgLoader>(svg).wireCamera = camera;
		});
		Load(0);
	}

	private static GameObject[] SvgShapes()
	{
		return GameObject.FindGameObjectsWithTag("svg");
	}

	[Fact]
	public void An_imported_svg_toggles_between_fill_and_outline()
	{
		SvgLevel();
		// This first click comes before tree.svg exists, so a "svg not loaded" log entry and no
		// svg-tagged shapes are expected.
		ClickOn(d => d.text == "SVGswap");
		Host.Frame();
		Assert.Contains(Host.log, l => l.StartsWith("svg not loaded"));
		Assert.Empty(SvgShapes());

		string file = Path.Combine(Host.webFolder, "Unity", "svg", "tree.svg");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, "<svg xmlns='http://www.w3.org/2000/svg'><g stroke='#ff0000'><polygon id='crown' points='5,0 10,8 0,8' fill='#00ff00'/>"
			+ "<rect id='trunk' x='4' y='8' width='2' height='4'/><path id='ground' d='M0 12 H10 v2 h-10 Z' fill='none'/></g><circle r='3'/></svg>");
		ClickOn(d => d.text == "SVGswap");
		Host.Frame(3);
		// Only the three shapes with ids appear, in document order; the circle outside the group
		// is absent.
		Assert.Equal(new[] { "crown", "trunk", "ground" }, SvgShapes().Select(g => g.name));
		// The ground path runs from (0,12) to (10,12), then down 2, back 10 and closed, a 10 by 2
		// flat shape.
		AssertNear(new Vector3(10f, 2f, 0f), MeshSize("ground"));
		Assert.Equal(new Color(0f, 1f, 0f, 1f), GameObject.Find("crown").renderer.materials[0].color);

		MouseDown("crown");
		Assert.All(SvgShapes(), g => Assert.False(g.renderer.enabled));
		// All renderers go off and the red group stroke is drawn as 3 edges for the triangle, 4
		// for the rect and 4 for the closed path.
		Assert.Equal(3 + 4 + 4, Host.lines.Count(l => l.StartsWith("gl") && l.EndsWith(new Color(1f, 0f, 0f, 1f).ToString())));

		MouseDown("trunk");
		Assert.All(SvgShapes(), g => Assert.True(g.renderer.enabled));
		// A second mouse-down brings the fills back and leaves no "gl" lines.
		Assert.DoesNotContain(Host.lines, l => l.StartsWith("gl"));
	}

	[Fact]
	public void The_svg_loader_shows_the_pages_hello()
	{
		SvgLevel();
		GameObject.Find("svg").SendMessage("hello", "hi from the page");
		Host.Frame();
		Assert.Contains(Host.drawn, d => d.kind == "label" && d.text == "hi from the page");
	}

	[Fact]
	public void The_orbit_turns_the_camera_round_its_centre_and_stops_zooming_at_distanceMin()
	{
		Cameraorbit orbit = null;
		Host.AddLevel("start", () =>
		{
			orbit = Props.Add<Cameraorbit>(Props.MainCamera(new Vector3(0f, 0f, -10f)).gameObject);
			orbit.distance = 10f;
			orbit.distanceMin = 2f;
		});
		Load(0);

		// Dragging 90 / xSpeed turns the orbit a quarter round the centre: from (0,0,-10) to
		// (-10,0,0), facing +x.
		Host.Drag(90f / orbit.xSpeed, 0f);
		Host.Frame();
		AssertNear(new Vector3(-10f, 0f, 0f), orbit.transform.position);
		AssertNear(new Vector3(1f, 0f, 0f), orbit.transform.rotation * new Vector3(0f, 0f, 1f));

		// A wheel turn of 100 would pass the centre, so the distance stops at distanceMin 2,
		// putting the camera at (-2,0,0).
		Host.Wheel(100f);
		Host.Frame();
		AssertNear(new Vector3(-2f, 0f, 0f), orbit.transform.position);
	}

	[Fact]
	public void A_swatch_click_sets_its_texture_on_the_handed_materials()
	{
		Material[] covers = { Props.Material("seat"), Props.Material("back") };
		Texture2D[] swatches = Props.Textures("oracal", 5);
		Host.AddLevel("start", () =>
		{
			ColormenuBrowser menu = Props.Add<ColormenuBrowser>(new GameObject("colormenu"));
			menu.oracal = swatches;
			menu.mat1 = covers;
		});
		Load(0);
		// The control drawn with image "oracal2" must give swatches[2] to both materials.
		ClickOn(d => d.image == "oracal2");
		Assert.All(covers, m => Assert.Same(swatches[2], m.mainTexture));
	}

	[Fact]
	public void The_rescale_button_fits_plane111_to_its_textures_aspect_without_compounding()
	{
		Host.AddLevel("start", () =>
		{
			new GameObject("rotator");
			Props.Add<Bendmod2>(Props.Quad("plane111", Vector3.zero, 1f, 1f));
			// A 400 by 100 texture has aspect 4, so the 1 by 1 quad becomes 2 by 0.5; a second
			// click must leave that size, not compound it.
			Props.Add<rescaleTest>(new GameObject("rescaler")).tex = Props.Texture("panorama", 400, 100);
		});
		Load(0);
		ClickOn(d => d.text == "rescale");
		AssertNear(new Vector3(2f, 0.5f, 0f), MeshSize("plane111"));
		ClickOn(d => d.text == "rescale");
		AssertNear(new Vector3(2f, 0.5f, 0f), MeshSize("plane111"));
	}

	[Theory]
	[InlineData("http://localhost/index.html")]
	[InlineData("http://localhost/Unity/index.html")]
	public void Off_the_allowed_page_SceneLoader_only_shows_its_notice_and_streams_nothing(string page)
	{
		// Both addresses count as off the allowed page, the second one even with the Unity folder
		// in its path.
		Application.absoluteURL = page;
		SceneLoader loader = null;
		introAnim intro = null;
		Host.AddLevel("start", () =>
		{
			GameObject manager = new GameObject("Manager");
			loader = Props.Add<SceneLoader>(manager);
			intro = Props.Add<introAnim>(manager);
			intro.enabled = false;
		});
		Host.AddLevel("curved_counter", () => new GameObject("counter"));
		Load(0, 3);
		// After three frames the notice is the only control drawn, and introAnim stays off.
		Assert.Equal("The WebPlayer can run from the online webpage only", Host.drawn.Single().text);
		Assert.False(intro.enabled);

		// Even calling stream directly must leave level 0 loaded and create no "counter" object.
		loader.StartCoroutine(loader.stream("curved_counter"));
		Host.Frame(2);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(GameObject.Find("counter"));
	}

	[Fact]
	public void DontDestroy_keeps_its_object_through_a_level_load()
	{
		Host.AddLevel("start", () =>
		{
			Props.Add<DontDestroy>(new GameObject("keeper"));
			new GameObject("other");
		});
		Host.AddLevel("next", () => new GameObject("newcomer"));
		Load(0);
		Load(1);
		Assert.NotNull(GameObject.Find("keeper"));
		Assert.NotNull(GameObject.Find("newcomer"));
		// Only the object with DontDestroy survives the switch to level 1, alongside the newcomer.
		Assert.Null(GameObject.Find("other"));
	}

	[Fact]
	public void MultiMatSwap_gives_each_source_its_targets_shader_and_properties()
	{
		Material source = Props.Material("top", Props.Texture("plain"));
		Material target = new Material(Shader.Find("Marble")) { mainTexture = Props.Texture("marble"), color = new Color(0.5f, 0.5f, 0.5f, 1f) };
		Host.AddLevel("start", () =>
		{
			MultiMatSwap swap = Props.Add<MultiMatSwap>(new GameObject("swapper"));
			swap.sourceMaterials = new[] { source };
			swap.targetMaterial = new[] { target };
		});
		Load(0);
		// The shader and texture must be the very same objects as the target's, and the colour
		// equal.
		Assert.Same(target.shader, source.shader);
		Assert.Same(target.mainTexture, source.mainTexture);
		Assert.Equal(target.color, source.color);
	}

	[Fact]
	public void ToggleW_flips_the_renderer_at_each_click()
	{
		Host.AddLevel("start", () => Props.Add<ToggleW>(Props.Box("lamp", Vector3.zero, Vector3.one)));
		Load(0);
		MouseDown("lamp");
		Assert.False(GameObject.Find("lamp").renderer.enabled);
		MouseDown("lamp");
		Assert.True(GameObject.Find("lamp").renderer.enabled);
	}

	[Fact]
	public void An_Outline_hangs_a_child_mesh_under_its_object_that_SetVertices_fills()
	{
		GameObject drawing = new GameObject("drawing");
		// Built on a plain object with no level loaded; SetVertices must fill the single child's
		// mesh with the given points.
		Outline outline = new Outline(drawing);
		Vector3[] points = { Vector3.zero, Vector3.up, Vector3.one };
		outline.SetVertices(points);
		Transform child = drawing.transform.Cast<Transform>().Single();
		Assert.Equal(points, ((MeshFilter)child.GetComponent(typeof(MeshFilter))).mesh.vertices);
	}
}
