/*
 * A click hides this object's renderer and asks the parent's svgLoader to switch mode. The object
 * must have a parent with that component.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class ToggleWireframe : MonoBehaviour
{
	private object mainScript;
	
	
	public ToggleWireframe()
	{
	}
	
	public virtual void Start()
	{
		mainScript = transform.parent.gameObject.GetComponent(typeof(svgLoader));
	}
	
	public virtual void OnMouseDown()
	{
		renderer.enabled = false;
		Debug.Log("hit");
		// The call is late-bound, so the method is found by name when it runs.
		UnityRuntimeServices.Invoke(mainScript, "toggleMode", new object[0], typeof(MonoBehaviour));
	}
	
	public virtual void Main()
	{
	}
}
