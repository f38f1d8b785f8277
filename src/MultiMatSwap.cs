/*
 * Copies each target material's shader and properties onto the source material at the same index.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiMatSwap : MonoBehaviour
{
    public Material[] sourceMaterials;

	public Material[] targetMaterial;

    public MultiMatSwap()
	{
	}
    public virtual void Start()
    {
		// targetMaterial must have at least as many entries as sourceMaterials.
		for (int i = 0; i < sourceMaterials.Length; i++)
		{
			sourceMaterials[i].shader = targetMaterial[i].shader;
			sourceMaterials[i].CopyPropertiesFromMaterial(targetMaterial[i]);
		}		
    }

	public virtual void Main()
	{
	}
}
