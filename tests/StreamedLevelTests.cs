/*
 * Drives streamed levels through mouse presses, palette clicks, page messages and frames, then
 * checks materials, the pref log, the prefs file and the camera. Room builds three levels, loads
 * level 0 and then streams "room", so every room test starts with the Manager and its
 * TextureManager in place. The intro test builds its own pair of levels instead.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs on the levels that SceneLoader streams, which it refuses off the allowed page: each test
/// builds its level itself and loads it as SceneLoader would there.
/// </summary>
public class StreamedLevelTests : EngineTest
{
	/// <summary>
	/// Assigned inside the "start" builder, so it stays null until Room's Load(0) has built that
	/// level.
	/// </summary>
	private TextureManager manager;

	/// <summary>Level 0 holds the Manager, which SceneLoader keeps; "room" is a streamed level of selectable objects.</summary>
	private void Room(bool autosave)
	{
		Host.AddLevel("start", () =>
		{
			GameObject m = new GameObject("Manager");
			Props.Add<SceneLoader>(m);
			manager = Props.Add<TextureManager>(m);
			manager.autosave = autosave;
			manager.prefIcons = new Texture[] { Props.Texture("load"), Props.Texture("save") };
			manager.floorpalette = Props.Textures("floor", 3);
			manager.wallpalette = Props.Textures("wall", 3);
			manager.loadingTexture = Props.Texture("loading");
			manager.highlightShader = Shader.Find("Highlight");
		});
		Host.AddLevel("curved_counter", () => { });
		Host.AddLevel("room", () =>
		{
			new GameObject("rotator");
			// The wall carries two materials; FirstMaterial reads only the first, which is the one
			// these tests expect a pick to change.
			Props.Box("wall", Vector3.zero, Vector3.one, Props.Material("paint", Props.Texture("plaster")), Props.Material("skirting")).tag = "wrapped";
			Props.Box("floor", Vector3.zero, Vector3.one, Props.Material("boards", Props.Texture("oak"))).tag = "floorCovering";
			GameObject picture = Props.Quad("picture", Vector3.zero, 1f, 1f, Props.Material("canvas", Props.Texture("canvas")));
			picture.tag = "graphic";
			Props.Add<Bendmod2>(picture);
		});
		Load(0);
		Application.LoadLevel("room");
		// Three frames let the streamed level's objects start before any test presses or clicks.
		Host.Frame(3);
	}

	private static Material FirstMaterial(string name)
	{
		// Finds the object by name and returns the first entry of its renderer's materials.
		return GameObject.Find(name).renderer.materials[0];
	}

	private static highlight Highlight(string name)
	{
		return (highlight)GameObject.Find(name).GetComponent(typeof(highlight));
	}

	[Fact]
	public void A_palette_pick_on_a_selected_object_sets_its_texture_and_records_the_choice()
	{
		Room(false);
		MouseDown("wall");
		// Clicks the palette image named "wall1" after the wall has been selected.
		ClickOn(d => d.image == "wall1");
		Assert.Equal("wall1", FirstMaterial("wall").mainTexture.name);
		// The pref key is "2;wall;0" and its value is "2;1" for this pick from the wall palette.
		Assert.Contains("SetPref; key = 2;wall;0 val = 2;1", Host.log);
		// With autosave off, the choice appears in the log but is not written to PlayerPrefs.
		Assert.False(PlayerPrefs.HasKey("2;wall;0"));
	}

	[Fact]
	public void An_own_image_from_the_page_is_applied_in_its_aspect_and_recorded()
	{
		Room(false);
		MouseDown("picture");
		ClickOn(d => d.image == "loading");
		Assert.Contains("page: requestTexture(Manager)", Host.log);

		// A failed download changes nothing and closes the request, so the page can be asked again.
		GameObject.Find("Manager").SendMessage("takeTexture", "missing.png");
		Host.Frame();
		Assert.Equal("canvas", FirstMaterial("picture").mainTexture.name);
		Assert.DoesNotContain(Host.log, l => l.StartsWith("SetPref"));
		Host.log.Clear();
		ClickOn(d => d.image == "loading");
		Assert.Contains("page: requestTexture(Manager)", Host.log);

		// A 400 by 100 image has a 4:1 aspect, so the unit quad is expected to come out 2 wide and
		// 0.5 high.
		Png(Path.Combine(Application.dataPath, "user_textures", "upload", "photo.png"), 400, 100);
		GameObject.Find("Manager").SendMessage("takeTexture", "photo.png");
		Host.Frame();
		Assert.Equal("photo", FirstMaterial("picture").mainTexture.name);
		AssertNear(new Vector3(2f, 0.5f, 0f), MeshSize("picture"));
		// An own image is recorded as "0;photo.png", unlike the "2;1" form a palette pick leaves.
		Assert.Contains("SetPref; key = 2;picture;0 val = 0;photo.png", Host.log);
	}

	[Fact]
	public void Saved_edits_come_back_with_load_edits_on_a_fresh_visit()
	{
		Room(false);
		// Saving before any choice saves what there is.
		ClickOn(d => d.image == "save");
		Assert.DoesNotContain(Host.log, l => l.Contains("Exception"));
		Assert.True(File.Exists(Host.prefsFile));

		MouseDown("floor");
		ClickOn(d => d.image == "floor2");
		ClickOn(d => d.image == "save");

		// Streaming "room" again brings back the built-in oak floor until load is clicked.
		Application.LoadLevel("room");
		Host.Frame(3);
		Assert.Equal("oak", FirstMaterial("floor").mainTexture.name);
		ClickOn(d => d.image == "load");
		Host.Frame(2);
		Assert.Equal("floor2", FirstMaterial("floor").mainTexture.name);
	}

	[Fact]
	public void Selection_rules_autosave_a_second_pick_and_leaving_selection_mode()
	{
		Room(true);
		MouseDown("wall");
		ClickOn(d => d.image == "wall2");
		// With autosave on, the pick reaches the prefs file at once as a tab-separated key and
		// value.
		Assert.Contains("2;wall;0\t2;2", File.ReadAllLines(Host.prefsFile));
		Assert.Same(manager.highlightShader, FirstMaterial("wall").shader);

		// Pressing a second object takes the highlight off the first and puts Diffuse back on it.
		MouseDown("floor");
		Assert.False(Highlight("wall").selected);
		Assert.Equal("Diffuse", FirstMaterial("wall").shader.name);
		Assert.True(Highlight("floor").selected);

		// Leaving selection mode clears the selection and also disables the highlight component.
		manager.toggleSelectionMode();
		Assert.False(Highlight("floor").selected);
		Assert.Equal("Diffuse", FirstMaterial("floor").shader.name);
		Assert.False(Highlight("floor").enabled);
	}

	[Fact]
	public void The_intro_swings_the_camera_to_the_view_point_and_hands_it_to_the_orbit()
	{
		Cameraorbit orbit = null;
		Host.AddLevel("start", () =>
		{
			Camera camera = Props.MainCamera(new Vector3(0f, 1f, -10f));
			orbit = Props.Add<Cameraorbit>(camera.gameObject);
			Props.Add<DontDestroy>(camera.gameObject);
			GameObject m = new GameObject("Manager");
			Props.Add<SceneLoader>(m);
			Props.Add<introAnim>(m).enabled = false;
		});
		Host.AddLevel("curved_counter", () =>
		{
			GameObject viewPoint = new GameObject("viewPoint");
			viewPoint.transform.position = new Vector3(3f, 2f, 4f);
			Props.Add<passParams>(viewPoint).param = 1.5f;
		});
		Load(0);
		Transform camera = orbit.transform;

		// As SceneLoader does, the intro is switched on in the frame that asks for the load, so the load comes before its Start.
		((introAnim)GameObject.Find("Manager").GetComponent(typeof(introAnim))).enabled = true;
		// Halfway through animTime the camera is halfway from _height and _distance to the view point's spot.
		Load(1, 31);
		// With t = 0.5 SmoothStep gives the midpoint: 3.5 to 0 gives 1.75, and -4 to -5 gives
		// -4.5, checked to two decimals.
		Assert.Equal(Mathf.SmoothStep(3.5f, 0f, 0.5f), camera.localPosition.y, 2);
		Assert.Equal(Mathf.SmoothStep(-4f, -5f, 0.5f), camera.localPosition.z, 2);

		Host.Frame(40);
		AssertNear(new Vector3(3f, 2f, 4f), camera.position);
		// The view point is 3 and 4 units off the origin in x and z, so the camera faces (-0.6, 0,
		// -0.8) and the orbit distance is 5.
		AssertNear(new Vector3(-0.6f, 0f, -0.8f), camera.rotation * new Vector3(0f, 0f, 1f));
		Assert.Null(camera.parent);
		Assert.True(orbit.enabled);
		Assert.Equal(5f, orbit.distance, 3);
		// distanceMin is the param set on the view point's passParams.
		Assert.Equal(1.5f, orbit.distanceMin);
	}
}
