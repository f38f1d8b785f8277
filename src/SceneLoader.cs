/*
 * Loads scenes that persist across levels and shows a status icon. In a web player, Awake compares
 * the page address against a fixed address and sets pirated on a mismatch. When pirated is set,
 * loading stops and only a message is drawn. Update waits in level 0 until level 1 can be loaded,
 * and stream loads named scenes from asset bundles beside the data path.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class SceneLoader : MonoBehaviour
{
    public GUISkin skin1;

	public Texture orbiticon;

 	public Texture[] icons;

    private string hellostr;

 	public bool pirated;

    private string adp;

    private int n;

    private int k;

    public SceneLoader()
	{
        hellostr = string.Empty;
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(this);
        adp = Application.dataPath;
        if (Application.isWebPlayer)
        {
            // The query string is cut off, and the part before "Unity" must match the fixed
            // address, ignoring case.
            string str = Application.absoluteURL.Split("?"[0])[0];
            int num = str.IndexOf("Unity");
            if (num == -1)
            {
                pirated = true;
                return;
            }
            else
            {
                string str1 = str.Substring(0, num);
                Debug.Log(str1);
                if (string.Compare(str1, "http://webplayer.example/", true) != 0)
                {
                    pirated = true;
                    return;
                }
            }
        }
    }

	
    /// <summary>
    /// A coroutine that sets hellostr as a status message for the download. "curved_counter" goes
    /// straight to level 1. Any other name loads "&lt;dataPath&gt;/&lt;name&gt;.unity3d" from cache
    /// or download with version 3, then opens the scene of that name.
    /// </summary>
    public virtual IEnumerator stream(string htxt)
    {
        if (pirated)
        {
			yield break;
        }
        WWW download = null;
		hellostr = htxt;
        if (htxt == "curved_counter")
        {
            Application.LoadLevel(1);
        }
        else
        {
			download = WWW.LoadFromCacheOrDownload(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(adp, "/"), htxt), ".unity3d"), 3);
			hellostr = RuntimeServices.op_Addition("downloading ", htxt);
            yield return download;
            // Reading the bundle makes its scene available before LoadLevel asks for it by name.
            AssetBundle assetBundle = download.assetBundle;
            Application.LoadLevel(htxt);
        }
        hellostr = string.Empty;
		yield break;

    }
	
    public virtual void OnGUI()
    {
        GUI.skin = skin1;
        if (pirated)
        {
            GUI.Box(new Rect(100f, Screen.height / 2, Screen.width - 200, 20), "The WebPlayer can run from the online webpage only");
            return;
        }
		GUI.Box(new Rect(Screen.width - 60, 20f, 40f, 40f), orbiticon);
    }

    public virtual void Update()
    {
		// Only level 0 is handled. It switches to level 1 once that level has streamed in.
		if (Application.loadedLevel != 0) return;
        if (pirated)
        {
            return;
        }
        if (Application.isLoadingLevel)
        {
            return;
        }
        if (Application.CanStreamedLevelBeLoaded(1))
        {
            Application.LoadLevel(1);
        }
        // This runs every frame while level 0 is shown, including the frame that asks for level 1.
        RuntimeServices.SetProperty(GetComponent("introAnim"), "enabled", true);
    }

	
	public virtual void Main()
	{
	}
}
