/*
 * Shows a fixed on-screen hint telling the user to click an object.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class info : MonoBehaviour
{
	public info()
	{
	}
	
	public virtual void OnGUI()
	{
		GUI.Label(new Rect(20f, 20f, 600f, 20f), "Click an object to see the dimensions");
	}
	
	public virtual void Main()
	{
	}
}
