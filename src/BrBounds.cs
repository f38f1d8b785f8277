/*
 * Draws a yaw-aligned box around this object and offers its eight corners to other scripts. Start
 * measures the box once, with the object's yaw set to zero, either from its collider or from all
 * child meshes. After measuring, Start restores the yaw and keeps it as a rotation about the up
 * axis. Each frame, Update rebuilds the corners by turning the stored extents by that rotation
 * around the box center, then draws the twelve edges as debug lines. A click passes this component
 * to the main camera's BoundBox through a late-bound "drawBox" call.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class BrBounds : MonoBehaviour
{
	/// <summary>
	/// True reads the size from the Collider, so one is needed; false joins the renderer bounds of
	/// every child MeshFilter.
	/// </summary>
	public bool colliderBased;

    public Vector3 topFrontLeft;

    public Vector3 topFrontRight;

    public Vector3 topBackLeft;

    public Vector3 topBackRight;

    public Vector3 bottomFrontLeft;

    public Vector3 bottomFrontRight;

    public Vector3 bottomBackLeft;

    public Vector3 bottomBackRight;

    /// <summary>
    /// Yaw in degrees, read in Start and used to turn the corners back onto the object.
    /// </summary>
    public float alpha;

    /// <summary>
    /// Corners in the order they are pushed, top face first, then bottom, eight entries once
    /// filled.
    /// </summary>
    private Array corners;

	private object camerabbox;

    /// <summary>
    /// World-space box taken with zero yaw. It is measured only once in Start and reused every
    /// frame.
    /// </summary>
    private Bounds bound;

    private Quaternion quat;

    public BrBounds()
    {
        colliderBased = true;
    }

    public virtual void Start()
    {
		camerabbox = GameObject.Find("Main Camera").GetComponent(typeof(BoundBox));
        corners = new Array();
        alpha = transform.rotation.eulerAngles.y;
        Quaternion rotation = transform.rotation;
        Vector3 eulerAngles = rotation.eulerAngles;
        // Yaw is cleared before measuring so the world-aligned bounds fit the object's own axes
        // rather than its rotated shape.
        eulerAngles.y = 0;
        rotation.eulerAngles = eulerAngles;
        transform.rotation = rotation;
        if (colliderBased)
        {
            Collider component = (Collider)GetComponent(typeof(Collider));
            bound = component.bounds;
        }
        else
        {
			// A zero-size box at the pivot, so the result always contains the pivot point even if
			// the meshes lie away from it.
			bound = new Bounds(transform.position, Vector3.zero);
			Array meshFilters = (Array)(System.Array)GetComponentsInChildren(typeof(MeshFilter));
			Debug.Log(RuntimeServices.op_Addition("renderers", meshFilters.length));
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(meshFilters);
			while (enumerator.MoveNext())
			{
                object obj = enumerator.Current;
                if (!(obj is MeshFilter))
                {
                    obj = RuntimeServices.Coerce(obj, typeof(MeshFilter));
                }
				MeshFilter meshFilter = (MeshFilter)obj;
				bound.Encapsulate(meshFilter.renderer.bounds);
                UnityRuntimeServices.Update(enumerator, meshFilter);
			}
        }
        rotation = transform.rotation;
        eulerAngles = rotation.eulerAngles;
        // Restores the yaw saved above, leaving the object as it was before Start.
        eulerAngles.y = alpha;
        rotation.eulerAngles = eulerAngles;
        transform.rotation = rotation;
        quat = Quaternion.AngleAxis(alpha, Vector3.up);
    }

    public virtual void UpdateCorners()
    {
        Vector3 center = bound.center;
        corners = new Array();
        // Each corner is the center plus the extents with signs flipped per axis, turned by the
        // yaw. Example: extents (1,2,3) at yaw 90 give an offset of (3,2,-1).
        topFrontRight = center + quat * Vector3.Scale(bound.extents, Vector3.one);
        corners.Push(topFrontRight);
        topFrontLeft = center + quat * Vector3.Scale(bound.extents, new Vector3(-1f, 1f, 1f));
        corners.Push(topFrontLeft);
        topBackRight = center + quat * Vector3.Scale(bound.extents, new Vector3(1f, 1f, -1f));
        topBackLeft = center + quat * Vector3.Scale(bound.extents, new Vector3(-1f, 1f, -1f));
        corners.Push(topBackLeft);
        corners.Push(topBackRight);
        bottomFrontRight = center + quat * Vector3.Scale(bound.extents, new Vector3(1f, -1f, 1f));
        corners.Push(bottomFrontRight);
        bottomFrontLeft = center + quat * Vector3.Scale(bound.extents, new Vector3(-1f, -1f, 1f));
        corners.Push(bottomFrontLeft);
        bottomBackRight = center + quat * Vector3.Scale(bound.extents, new Vector3(1f, -1f, -1f));
        bottomBackLeft = center + quat * Vector3.Scale(bound.extents, new Vector3(-1f, -1f, -1f));
        corners.Push(bottomBackLeft);
        corners.Push(bottomBackRight);
    }

    public virtual void Update()
    {
        // Corners are recomputed before drawing, so the fields and the array match this frame.
        UpdateCorners();
        Debug.DrawLine(topFrontLeft, topFrontRight);
        Debug.DrawLine(bottomFrontLeft, bottomFrontRight);
        Debug.DrawLine(topBackLeft, topBackRight);
        Debug.DrawLine(bottomBackLeft, bottomBackRight);
        Debug.DrawLine(topFrontLeft, topBackLeft);
        Debug.DrawLine(topFrontRight, topBackRight);
        Debug.DrawLine(bottomFrontLeft, bottomBackLeft);
        Debug.DrawLine(bottomFrontRight, bottomBackRight);
        Debug.DrawLine(topFrontLeft, bottomFrontLeft);
        Debug.DrawLine(topFrontRight, bottomFrontRight);
        Debug.DrawLine(topBackLeft, bottomBackLeft);
        Debug.DrawLine(topBackRight, bottomBackRight);
    }

    /// <summary>
    /// Before the first Update this is the empty array made in Start.
    /// </summary>
    public virtual Array Corners()
    {
        return corners;
    }

    public virtual void OnMouseDown()
    {
		Debug.Log("down");
		UnityRuntimeServices.Invoke(camerabbox, "drawBox", new object[] {this}, typeof(MonoBehaviour));
		Debug.Log("down");
	}

	public virtual void Main()
	{
	}
}
