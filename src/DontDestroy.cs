/*
 * Keeps the object carrying this component alive when a new scene loads.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class DontDestroy : MonoBehaviour
{
    public DontDestroy()
	{
    }

    public virtual void Awake()
    {
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

	public virtual void Main()
	{
	}
	
}
