/*
 * A component holding one float, which introAnim reads from the viewPoint object as a minimum
 * orbit distance.
 */
using UnityEngine;
using System;
[Serializable]
public  class passParams : MonoBehaviour
{
    public float param;
        
    public virtual void Main()
    {
    }

}
