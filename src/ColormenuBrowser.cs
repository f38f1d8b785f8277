/*
 * Builds a column of texture swatches at the right edge of the screen and paints the chosen
 * texture onto a set of materials. Start turns the first five textures into labelled grid entries.
 * OnGUI draws a button above a scroll view, and when the selection changes it sets that texture as
 * the main texture of every listed material.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ColormenuBrowser : MonoBehaviour
{
	public Texture2D[] oracal;

	public GUISkin skin1;
	public Camera mCamera;
	public GameObject fpc;
	
    private int n;

    private int selectionGridInt;

    private GUIContent[] colorSelector;

    private Vector2 scrollViewVector;

    private bool display;

    private float offset;

	private object fpcMlook;

	private object mCMlook;

	private object mCOrbit;

	private object fpcContr;

	private int m1;

	
    private Rect colorSelectorRect;

    private bool enable1;

	public Material[] mat1;

	private object sw;

	private object sh;

    public ColormenuBrowser()
	{
        scrollViewVector = Vector2.zero;
    }

    public virtual void Start()
    {
		// Screen size is read only here, so a later resize does not move the menu.
		sw = Screen.width;
		sh = Screen.height;		
        Array swatches = new Array();
		string[] numbersColors = {"010","019","020","021","022","023", "025", "026", "030", "031"};
        n = oracal.Length;
        // The count is fixed at five, so oracal needs at least five textures. Labels repeat after
        // seven.
        n = 5;
        m1 = mat1.Length;
        for (int i = 0; i < n; i++)
        {
            swatches.Push(new GUIContent(numbersColors[i%7], oracal[i]));
        }
        colorSelector = (GUIContent[])swatches.ToBuiltin(typeof(GUIContent));
    }
	
    public virtual void OnGUI()
    {
        GUI.skin = skin1;
        GUI.depth = 1;
        if (GUI.Button(new Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", sw, 80)), 0f, 60f, 40f), "Œciany"))
        {
            print("You clicked the button!");
        }
		Rect rect = new Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", sw, 80)), 40f, 80f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", sh, 40)));
		// The content is 40 pixels per swatch, so the view scrolls once the swatches are taller
		// than the screen minus 40.
		scrollViewVector = GUI.BeginScrollView(rect, scrollViewVector, new Rect(0f, 0f, 60f, (40 * n)));
        selectionGridInt = GUI.SelectionGrid(new Rect(0f, 0f,60f, (40 * n)), selectionGridInt, colorSelector, 1);
        // GUI.changed also becomes true for the button above, which then reapplies the current
        // texture.
        if (GUI.changed)
        {
            for (int i = 0; i < m1; i++)
            {
                mat1[i].mainTexture = oracal[selectionGridInt];
            }
        }
        GUI.EndScrollView();
    }

	public virtual void Main()
	{
	}	
}
