/*
 * Loads an SVG graphic through a sibling importer component and lets the user switch it between
 * filled rendering and a wireframe drawn by a script on another camera. svgLoad runs as a
 * coroutine and waits for the import while OnGUI animates a loading message. It then calls
 * addInteraction, which attaches a toggle component to each child tagged "svg" and caches those
 * children. toggleMode and svgDestroy share wireMode and that cache, handing it or null to the
 * wire script's init.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable] public class svgLoader : MonoBehaviour {
	object importer;
	string guiMessage = "";
	string url2="";
	bool wireMode;
	object wireScript;
	public Camera wireCamera;
	GameObject[] svgObject;
	int lang;
	string[] loadingstr;
	string[] infostr;
	bool loading;
	string hellostr = "abnd";

	public void Awake () {
	// Both lookups use string names, and wireCamera must be assigned before Awake runs or the next
	// line throws.
	importer =  GetComponent("svgImporter");
	wireScript = wireCamera.GetComponent("drawWires");
	loadingstr = new string[2];
	infostr = new string[2];
	loadingstr[0] = "loading";
	loadingstr[1] = "ładuję";
	infostr[0] = "click on the front side of the graphics to toggle the view fill/outline";
	infostr[1] = "klikaj frontową stronę grafiki, aby przełączać widok wypełnienie/kontur";
	}
	
	public void Start () {
	// lang otherwise stays 0, and it indexes both two-element string arrays.
	if (Application.systemLanguage.ToString()=="Polish") lang = 1;
	}
	
	public IEnumerator svgLoad (string fileUrl) {
	loading = true;
		url2 = fileUrl;
		guiMessage = loadingstr[lang];
		yield return UnityRuntimeServices.Invoke(importer, "importData", new object[] { fileUrl }, typeof(MonoBehaviour));
	addInteraction();
	loading = false;
	guiMessage = "";
	}
	
	public void hello(string htxt) {
	hellostr = htxt;
	}
	
	public void OnGUI () {
	GUI.Label(new Rect(20,60,600,20), hellostr);
		if (loading){
		GUI.Label(new Rect(20, Screen.height/2, Screen.width, 60), guiMessage);
		// Each OnGUI call adds a dot; with "loading" (7 chars) the text resets once it exceeds 31
		// characters, after 25 dots.
		guiMessage += ".";
		if (guiMessage.Length > loadingstr[lang].Length + 24) guiMessage = loadingstr[lang];
		} else {
		GUI.Label(new Rect(20,20,600,20), infostr[lang]);
		
		if (GUI.Button(new Rect(10, 32, 150,20), "SVGswap")) // <- klikając ten przycisk wywołujemy pomocniczą funkcję, która usunie, jeśli jakiś jest, wcześniejszy rysunek svg, i wczyta nowy
		{
		svgDestroy();
		StartCoroutine(svgLoad("http://svgdemo.example/Unity/svg/tree.svg"));
		}
		} 
	}
	
	public void svgDestroy () { 
	    var svg = new Array ();
		foreach (Transform childTransform in transform){
			if (childTransform.gameObject.tag=="svg") {
			svg.Push(childTransform.gameObject);
	        }
	    }
		// new object[1] passes one null argument, clearing the wireframe; resetting wireMode makes
		// the next toggle enter wire mode.
		UnityRuntimeServices.Invoke(wireScript, "init", new object[1], typeof(MonoBehaviour));
	wireMode = false;
			for (var n = 0; n < svg.length; n++) {
		 	Destroy((Object)svg[n]);
		 	}
	}
	
	public void addInteraction () { 
	    var svg = new Array ();
		foreach (Transform childTransform in transform){
	        if (childTransform.gameObject.tag=="svg") {
		     childTransform.gameObject.AddComponent("ToggleWireframe") ;
		        svg.Push(childTransform.gameObject);
		        }
	    }
		svgObject = svg.ToBuiltin(typeof(GameObject)) as GameObject[];
	}
	
	public void hide () { 
		foreach (Transform childTransform in transform){
	        if (childTransform.gameObject.tag=="svg") {
		     childTransform.gameObject.renderer.enabled = false;
		        }
	    }
	}
	
	public void unhide () { 
		foreach (Transform childTransform in transform){
	        if (childTransform.gameObject.tag=="svg") {
		     childTransform.gameObject.renderer.enabled = true;
		        }
	    }
	}
	
	public void toggleMode (){
	wireMode = !wireMode;
		if (wireMode) {
		hide();
		// Hidden renderers leave only the wire drawing visible; switching back passes null
		// instead.
		UnityRuntimeServices.Invoke(wireScript, "init", new object[] { svgObject }, typeof(MonoBehaviour));
		}
		else { 
		unhide();
		UnityRuntimeServices.Invoke(wireScript, "init", new object[1], typeof(MonoBehaviour));
		} 	
	}
	
}
