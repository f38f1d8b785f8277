using System;
using UnityEngine;

/// <summary>
/// Put on each selectable object by TextureManager, which switches it on in selection mode. A click
/// selects the object and shows it in highlightShader and highlightColor. While selected, its GUI
/// has a button for each material (the one the palette sets) and the palette: the floor palette for
/// floorCovering objects, else the wall palette, then each material's own texture, then a slot for
/// an own image, which TextureManager asks of the page.
/// </summary>
[Serializable]
public class highlight : MonoBehaviour
{
	public Color highlightColor;

	public Shader highlightShader;

	public GUISkin skin1;

	public TextureManager selectionManager;

	public Texture loadingTexture;

	public Texture[] floorpalette;

	public Texture[] wallpalette;

	public int lang;

	public bool selected;

	private Shader[] shaders;

	private int kind;

	private int paletteLength;

	private Texture[] paletteTextures;

	private GUIContent[] paletteSlots;

	private Texture[] materialTextures;

	private int materialIndex;

	private string[] ownImage;

	public highlight()
	{
		ownImage = new string[2]
		{
			"your own image",
			"własny obraz"
		};
	}

	public virtual void init()
	{
		Material[] mats = renderer.materials;
		shaders = new Shader[mats.Length];
		for (int i = 0; i < mats.Length; i++)
			shaders[i] = mats[i].shader;
	}

	public virtual void assortTextures()
	{
		Material[] mats = renderer.materials;
		// Saved choices are kept as "1;index" for the floor palette and "2;index" for the wall palette.
		kind = gameObject.tag == "floorCovering" ? 1 : 2;
		Texture[] palette = kind == 1 ? floorpalette : wallpalette;
		paletteLength = palette.Length;
		paletteTextures = new Texture[paletteLength + mats.Length + 1];
		materialTextures = new Texture[mats.Length];
		palette.CopyTo(paletteTextures, 0);
		for (int i = 0; i < mats.Length; i++)
		{
			materialTextures[i] = mats[i].mainTexture;
			paletteTextures[paletteLength + i] = mats[i].mainTexture;
		}
		paletteTextures[paletteTextures.Length - 1] = loadingTexture;
		paletteSlots = new GUIContent[paletteTextures.Length];
		for (int i = 0; i < paletteSlots.Length; i++)
			paletteSlots[i] = new GUIContent(paletteTextures[i], string.Empty);
		paletteSlots[paletteSlots.Length - 1].tooltip = ownImage[lang];
	}

	public virtual void OnMouseDown()
	{
		if (!enabled)
			return;
		selectionManager.select(gameObject);
		selected = true;
		foreach (Material mat in renderer.materials)
		{
			mat.shader = highlightShader;
			mat.color = highlightColor;
		}
	}

	public virtual void unhighlight()
	{
		Material[] mats = renderer.materials;
		for (int i = 0; i < mats.Length; i++)
			mats[i].shader = shaders[i];
		selected = false;
	}

	public virtual void OnGUI()
	{
		if (!selected)
			return;
		GUI.skin = skin1;
		Material[] mats = renderer.materials;
		for (int i = 0; i < materialTextures.Length; i++)
		{
			if (GUI.Button(new Rect(50 + 40 * i, 6f, 36f, 36f), materialTextures[i]))
				materialIndex = i;
		}
		for (int i = 0; i < paletteSlots.Length; i++)
		{
			if (!GUI.Button(new Rect(50 + 40 * i, 48f, 36f, 36f), paletteSlots[i]))
				continue;
			if (i == paletteSlots.Length - 1)
			{
				selectionManager.getCustomTexture(paletteTextures, materialTextures, paletteSlots[i], i, mats[materialIndex], materialIndex, gameObject.name);
				continue;
			}
			mats[materialIndex].mainTexture = paletteTextures[i];
			materialTextures[materialIndex] = paletteTextures[i];
			if (i < paletteLength)
				selectionManager.SetPreferences(Application.loadedLevel + ";" + gameObject.name + ";" + materialIndex, kind + ";" + i);
		}
		if (GUI.tooltip == ownImage[lang])
			GUI.Box(new Rect(50 + 40 * paletteSlots.Length, 84f, 120f, 16f), GUI.tooltip, "tt");
	}

	public virtual void Main()
	{
	}
}
