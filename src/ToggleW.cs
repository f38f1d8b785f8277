/*
 * A click shows or hides this object's renderer.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class ToggleW : MonoBehaviour
{
	private object mainScript;
	
	
	public ToggleW()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void OnMouseDown()
	{
		renderer.enabled = ! renderer.enabled;
		Debug.Log("hit");
	}
	
	public virtual void Main()
	{
	}
}
