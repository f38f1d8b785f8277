using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Keeps the scene's selectable objects, fits each with a "highlight" component, and stores
/// per-material texture choices in PlayerPrefs under keys of the form
/// level;objectName;materialIndex.
/// </summary>
[Serializable]
public class TextureManager : MonoBehaviour
{
	public Camera mCamera;

	public Texture[] icons;

	public Texture[] prefIcons;

	public GUISkin skin1;

	public Color highlightColor;

	public Shader highlightShader;

	public bool autosave;

	public Texture[] floorpalette;

	public Texture[] wallpalette;

	public Texture loadingTexture;

	public GameObject[] selectableObjects;

	private GameObject selectedObject;

	/// <summary>
	/// Copy of selectedObject taken when a texture is requested, so takeTexture rescales the mesh
	/// of the object that asked even if the selection changes during the download.
	/// </summary>
	private GameObject textureCaller;

	private GameObject floor;

	private Texture icon;

	/// <summary>
	/// Components are square roots of the aspect ratios, so x*y is always 1: a 400x100 image gives
	/// x = 2 and y = 0.5.
	/// </summary>
	private Vector3 imgratio;

	private Rect textureSwapRect;

	/// <summary>
	/// True while selection mode is off, which is when every highlight component is disabled.
	/// </summary>
	private bool idle;

	/// <summary>
	/// Alternates between 0 and 1 on each toggleSelectionMode call and is reset to 0 together with
	/// idle on level load.
	/// </summary>
	private int i1;

	private string adp;

	private Rect downloadingInfo;

	private float imgLoadingProgress;

	private string loadedImgName;

	private bool downloading;

	private WWW newImgWWW;

	private string logInfo;

	/// <summary>
	/// On level 1, OnLevelWasLoaded skips init until a load of some other level has set this to
	/// true.
	/// </summary>
	private bool iaf;

	/// <summary>
	/// True while init is running; OnGUI enables the save and load buttons and selection mode only
	/// once it is false.
	/// </summary>
	private bool ifl;

	/// <summary>
	/// Flat list of alternating key and value entries. It is recreated on every level load, so
	/// edits that were queued and not saved are dropped.
	/// </summary>
	private Array Preferences;

	/// <summary>
	/// Index into the two-entry string arrays: 0 is English and 1 is Polish.
	/// </summary>
	private int lang;

	private string[] The_texture;

	private string[] load_edits;

	private string[] save_edits;

	private string[] selection_tool;

	/// <summary>
	/// The gCT_ fields hold the arguments of the pending getCustomTexture call until takeTexture
	/// applies the downloaded image.
	/// </summary>
	private Texture[] gCT_Tex0;

	private Texture[] gCT_Tex1;

	private GUIContent gCT_guiTex;

	private int gCT_sb;

	private Material gCT_Mat;

	private int gCT_ind;

	private string gCT_name;

	private Component rotator_script;

	public bool requestInProgress;

	private Component screenshotgrabber;

	public TextureManager()
	{
		selectableObjects = new GameObject[0];
		imgratio = Vector3.one;
		idle = true;
		loadedImgName = string.Empty;
		logInfo = string.Empty;
		ifl = true;
		The_texture = new string[2]
		{
			"Downloading the texture ",
			"Pobieranie tekstury "
		};
		load_edits = new string[2]
		{
			"load edits",
			"wczytaj edycję"
		};
		save_edits = new string[2]
		{
			"save edits",
			"zapisz edycję"
		};
		selection_tool = new string[2]
		{
			"selection tool",
			"zaznaczanie obiektów"
		};
	}

	public virtual void Start()
	{
		if (Application.systemLanguage.ToString() == "Polish")
		{
			lang = 1;
		}
		// Base path that the user_textures/upload URLs are built from.
		adp = Application.dataPath;
	}

	public virtual void OnLevelWasLoaded()
	{
		GameObject rotator = GameObject.Find("rotator");
		rotator_script = rotator ? rotator.GetComponent("ObjectRotator") : null;
		if (Application.loadedLevel == 0)
		{
			return;
		}
		// Starting empty drops objects from the previous level. Each Concat puts the new tag's
		// objects first, so the final order is wrapped, graphic, floorCovering.
		selectableObjects = new GameObject[0];
		selectableObjects = (GameObject[])new Array(GameObject.FindGameObjectsWithTag("floorCovering")).Concat(new Array(selectableObjects)).ToBuiltin(typeof(GameObject));
		selectableObjects = (GameObject[])new Array(GameObject.FindGameObjectsWithTag("graphic")).Concat(new Array(selectableObjects)).ToBuiltin(typeof(GameObject));
		selectableObjects = (GameObject[])new Array(GameObject.FindGameObjectsWithTag("wrapped")).Concat(new Array(selectableObjects)).ToBuiltin(typeof(GameObject));
		Debug.Log(RuntimeServices.op_Addition("selectableObjects", selectableObjects[0].name));
		foreach (GameObject obj in selectableObjects)
		{
			// Each highlight component starts disabled, receives the shared settings, and is
			// initialised before selection mode is allowed to enable it.
			obj.AddComponent("highlight");
			Component component = obj.GetComponent("highlight");
			RuntimeServices.SetProperty(component, "enabled", false);
			RuntimeServices.SetProperty(component, "highlightColor", highlightColor);
			RuntimeServices.SetProperty(component, "highlightShader", highlightShader);
			RuntimeServices.SetProperty(component, "skin1", skin1);
			RuntimeServices.SetProperty(component, "selectionManager", this);
			RuntimeServices.SetProperty(component, "loadingTexture", loadingTexture);
			RuntimeServices.SetProperty(component, "floorpalette", floorpalette);
			RuntimeServices.SetProperty(component, "wallpalette", wallpalette);
			RuntimeServices.SetProperty(component, "lang", lang);
			UnityRuntimeServices.Invoke(component, "init", new object[0], typeof(MonoBehaviour));
		}
		Preferences = new Array();
		if (Application.loadedLevel == 1 && !iaf)
		{
			return;
		}
		// Starting idle means OnGUI switches selection mode on once init finishes.
		idle = true;
		i1 = 0;
		iaf = true;
		ifl = true;
		StartCoroutine_Auto(init());
	}

	public virtual IEnumerator init()
	{
		yield return new WaitForFixedUpdate();
		// OnLevelWasLoaded sets ifl to true before starting this, so after a level load stored
		// preferences are read only with autosave. The load button starts it with ifl false, so it
		// always reads them.
		if (autosave || !ifl)
		{
			ifl = true;
			yield return StartCoroutine_Auto(GetPreferences(Application.loadedLevel));
		}
		foreach (GameObject obj in selectableObjects)
		{
			Component component = obj.GetComponent("highlight");
			UnityRuntimeServices.Invoke(component, "assortTextures", new object[0], typeof(MonoBehaviour));
		}
		// Clearing this unlocks the save and load buttons and lets OnGUI enable selection mode.
		ifl = false;
	}

	public virtual void OnGUI()
	{
		GUI.depth = 0;
		GUI.skin = skin1;
		if (Application.loadedLevel == 0)
		{
			return;
		}
		if (downloading)
		{
			// The window is drawn with the previous rect, then the rect is recentred as 500x60, so
			// the recentring takes effect on the next GUI pass.
			downloadingInfo = GUI.Window(2, downloadingInfo, DoMyWindow, RuntimeServices.op_Addition(The_texture[lang], loadedImgName));
			downloadingInfo = new Rect(Screen.width / 2 - 250, Screen.height / 2 - 30, 500, 60);
		}
		if (!autosave)
		{
			Rect position = new Rect(6f, 6f, 36f, 36f);
			// Leaves selection mode if it is on, then reruns init, which reloads the saved
			// textures.
			if (GUI.Button(position, new GUIContent(prefIcons[0], load_edits[lang])))
			{
				if (!idle)
				{
					toggleSelectionMode();
				}
				if (!ifl)
				{
					StartCoroutine_Auto(init());
				}
			}
			if (GUI.tooltip == load_edits[lang])
			{
				GUI.Box(new Rect(42f, 42f, 120f, 16f), GUI.tooltip, "tt");
			}
			position = new Rect(6f, 48f, 36f, 36f);
			if (GUI.Button(position, new GUIContent(prefIcons[1], save_edits[lang])) && !ifl)
			{
				SaveEdits();
			}
			if (GUI.tooltip == save_edits[lang])
			{
				GUI.Box(new Rect(42f, 84f, 120f, 16f), GUI.tooltip, "tt");
			}
		}
		// While ifl is false, an idle state is switched back to selection mode on the next GUI
		// pass.
		if (!ifl)
		{
			if (idle)
			{
				toggleSelectionMode();
			}
		}
	}

	public virtual void DoMyWindow(int windowID)
	{
		// The bar grows with download progress: 0.5 gives 200 of 400 pixels.
		GUI.Box(new Rect(50f, 28f, 400f * newImgWWW.progress, 12f), string.Empty, "loadingstrip");
		GUI.DragWindow(new Rect(0f, 0f, 10000f, 10000f));
	}

	/// <summary>
	/// Only one object stays highlighted: the previous selection is unhighlighted before the new
	/// one is stored.
	/// </summary>
	public virtual void select(GameObject sel)
	{
		if (selectedObject)
		{
			UnityRuntimeServices.Invoke(selectedObject.GetComponent("highlight"), "unhighlight", new object[0], typeof(MonoBehaviour));
		}
		selectedObject = sel;
	}

	/// <summary>
	/// Reads an entry for every material slot and applies it by its first field: "0;file" downloads
	/// an uploaded image, while "1;n" and "2;n" pick index n of the floor or wall palette.
	/// Downloads run one at a time, and each waits for the previous one.
	/// </summary>
	public virtual IEnumerator GetPreferences(int lev)
	{
		foreach (GameObject o in selectableObjects)
		{
			if (o.renderer)
			{
				Material[] mats = o.renderer.materials;
				int matscount = mats.Length;
				for (int i = 0; i < matscount; i++)
				{
					// For level 2, object "wall" and material 1, the key is "2;wall;1".
					string nam = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(lev.ToString(), ";"), o.name), ";"), i.ToString());
					if (!PlayerPrefs.HasKey(nam))
					{
						continue;
					}
					string tex = PlayerPrefs.GetString(nam);
					Debug.Log(RuntimeServices.op_Addition("prefs", tex));
					string[] fields = tex.Split(';');
					string kind = fields[0];
					if (kind == "0")
					{
						loadedImgName = fields[1];
						newImgWWW = new WWW(RuntimeServices.op_Addition(RuntimeServices.op_Addition(adp, "/user_textures/upload/"), loadedImgName));
						downloading = true;
						yield return newImgWWW;
						downloading = false;
						// On a download error the material keeps its current texture.
						if (newImgWWW.error == null)
						{
							mats[i].mainTexture = newImgWWW.texture;
							mats[i].mainTextureScale = Vector2.one;
						}
					}
					else if (kind == "1")
					{
						Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(o.name, " floor "), fields[1]));
						mats[i].mainTexture = floorpalette[UnityBuiltins.parseInt(fields[1])];
					}
					else if (kind == "2")
					{
						mats[i].mainTexture = wallpalette[UnityBuiltins.parseInt(fields[1])];
					}
				}
			}
		}
	}

	/// <summary>
	/// Does nothing while the screenshot grabber is uploading or another request is pending.
	/// Otherwise it stores the arguments for takeTexture and calls the page function requestTexture
	/// with "Manager".
	/// </summary>
	public virtual void getCustomTexture(Texture[] Tex0, Texture[] Tex1, GUIContent guiTex, int sb, Material Mat, int ind, string name)
	{
		if (screenshotgrabber && RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(screenshotgrabber, "uploading")))
		{
			return;
		}
		if (!requestInProgress)
		{
			requestInProgress = true;
			textureCaller = selectedObject;
			gCT_Tex0 = Tex0;
			gCT_Tex1 = Tex1;
			gCT_guiTex = guiTex;
			gCT_sb = sb;
			gCT_Mat = Mat;
			gCT_ind = ind;
			gCT_name = name;
			Application.ExternalCall("requestTexture", "Manager");
		}
	}

	/// <summary>
	/// Without a pending request, only loadedImgName is set and nothing is downloaded.
	/// </summary>
	public virtual IEnumerator takeTexture(string imgName)
	{
		loadedImgName = imgName;
		if (requestInProgress)
		{
			// The key is built from the stored name and index in the same format GetPreferences
			// reads.
			string prefKey = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.loadedLevel.ToString(), ";"), gCT_name), ";"), gCT_ind.ToString());
			string newImageUrl = RuntimeServices.op_Addition(RuntimeServices.op_Addition(adp, "/user_textures/upload/"), imgName);
			newImgWWW = new WWW(newImageUrl);
			downloading = true;
			yield return newImgWWW;
			// A failed download leaves the targets and the preferences as they were and closes the
			// request.
			if (newImgWWW.error != null)
			{
				downloading = false;
				requestInProgress = false;
				yield break;
			}
			// With 400x100, th = 100 and tw = 400, so imgratio becomes (2, 0.5, 1) and the mesh is
			// stretched along x.
			float th = newImgWWW.texture.height;
			float tw = newImgWWW.texture.width;
			imgratio.x = Mathf.Sqrt(tw / th);
			imgratio.y = Mathf.Sqrt(th / tw);
			UnityRuntimeServices.Invoke(textureCaller.GetComponent("Bendmod2"), "meshscale", new object[1]
			{
				imgratio
			}, typeof(MonoBehaviour));
			if (rotator_script)
			{
				UnityRuntimeServices.Invoke(rotator_script, "setRatio", new object[1]
				{
					imgratio
				}, typeof(MonoBehaviour));
			}
			// One texture fills slot gCT_sb of the first array, slot gCT_ind of the second, the
			// material and the GUI content.
			gCT_Tex0[gCT_sb] = newImgWWW.texture;
			gCT_Mat.mainTexture = newImgWWW.texture;
			gCT_Mat.mainTextureScale = Vector2.one;
			gCT_Tex1[gCT_ind] = newImgWWW.texture;
			gCT_guiTex.image = newImgWWW.texture;
			downloading = false;
			// The "0;" prefix marks an uploaded file, so GetPreferences downloads it again on
			// load.
			string prefValue = RuntimeServices.op_Addition("0;", imgName);
			SetPreferences(prefKey, prefValue);
			// The flag is cleared only when the download ends, so until then getCustomTexture ignores
			// new requests.
			requestInProgress = false;
		}
	}

	/// <summary>
	/// Always queues the pair for SaveEdits. With autosave it is also written to PlayerPrefs and
	/// saved at once.
	/// </summary>
	public virtual void SetPreferences(string key, string val)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("SetPref; key = ", key), " val = "), val));
		Preferences.Push(key);
		Preferences.Push(val);
		if (autosave)
		{
			PlayerPrefs.SetString(key, val);
			PlayerPrefs.Save();
		}
	}

	public virtual void SaveEdits()
	{
		if (Preferences.length > 0)
		{
			Debug.Log(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "SavePref; key = ", Preferences[0]), " val = "), Preferences[1]));
		}
		int length = Preferences.length;
		// Steps by two over key and value pairs. A key queued twice ends with its later value,
		// because later pairs overwrite earlier ones.
		for (int i = 0; i < length; i += 2)
		{
			object storedKey = Preferences[i];
			if (!(storedKey is string))
			{
				// Entries are coerced to string before the cast, because the list holds untyped
				// objects.
				storedKey = RuntimeServices.Coerce(storedKey, typeof(string));
			}
			string key = (string)storedKey;
			object storedValue = Preferences[i + 1];
			if (!(storedValue is string))
			{
				storedValue = RuntimeServices.Coerce(storedValue, typeof(string));
			}
			string value = (string)storedValue;
			PlayerPrefs.SetString(key, value);
		}
		PlayerPrefs.Save();
	}

	public virtual void toggleSelectionMode()
	{
		// Toggles selection mode for all selectable objects, enabling their highlight components
		// when it turns on.
		idle = !idle;
		i1++;
		i1 %= 2;
		foreach (GameObject obj in selectableObjects)
		{
			Component component = obj.GetComponent("highlight");
			// Leaving selection mode unhighlights any selected object before its component is
			// disabled.
			if (idle && RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(component, "selected")))
			{
				UnityRuntimeServices.Invoke(component, "unhighlight", new object[0], typeof(MonoBehaviour));
			}
			RuntimeServices.SetProperty(component, "enabled", !idle);
		}
		if (idle)
		{
			selectedObject = null;
		}
	}

	public virtual void Main()
	{
	}
}
