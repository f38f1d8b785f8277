/*
 * A component holding only a serialized color; its Main is empty.
 */
using UnityEngine;
using System;

[Serializable]
public class outline : MonoBehaviour
{

    public Color color;

    public virtual void Main()
    {
    }

}
