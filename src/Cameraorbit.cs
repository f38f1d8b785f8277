using System;
using UnityEngine;

/// <summary>
/// Camera script: turns the camera round a centre with mouse button 0 held and zooms with the
/// scroll wheel, never nearer than distanceMin, always looking at the centre. x is the yaw and y
/// the pitch, in degrees.
/// </summary>
[Serializable]
public class Cameraorbit : MonoBehaviour
{
	public float distance = 10f;

	public float distanceMin = 1f;

	public float x;

	public float y;

	public float xSpeed = 5f;

	public float ySpeed = 5f;

	public float zoomSpeed = 5f;

	private Vector3 center;

	public virtual void Start()
	{
		init();
	}

	/// <summary>
	/// Takes yaw and pitch from the camera's rotation now, and the centre at distance along its view.
	/// </summary>
	public virtual void init()
	{
		Vector3 angles = transform.rotation.eulerAngles;
		x = angles.y;
		y = angles.x;
		center = transform.position + transform.rotation * new Vector3(0f, 0f, distance);
	}

	public virtual void Update()
	{
		bool turning = Input.GetMouseButton(0);
		float wheel = Input.GetAxis("Mouse ScrollWheel");
		if (!turning && wheel == 0f)
			return;
		if (turning)
		{
			x += Input.GetAxis("Mouse X") * xSpeed;
			y -= Input.GetAxis("Mouse Y") * ySpeed;
		}
		distance -= wheel * zoomSpeed;
		if (distance < distanceMin)
			distance = distanceMin;
		transform.rotation = Quaternion.Euler(y, x, 0f);
		transform.position = center - transform.rotation * new Vector3(0f, 0f, distance);
	}

	public virtual void Main()
	{
	}
}
