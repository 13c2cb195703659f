using System;
using UnityEngine;

[global::System.Serializable]
public partial class VehicleCamera : global::UnityEngine.MonoBehaviour
{
	public VehicleCamera()
	{
		targetHeight = 2f;
		distance = 6f;
		maxDistance = 20;
		minDistance = 5;
		xSpeed = 250f;
		ySpeed = 120f;
		yMinLimit = -20;
		yMaxLimit = 80;
		zoomRate = 1;
		rotationDampening = 3f;
		theta2 = 0.5f;
		fwd = default(UnityEngine.Vector3);
		rightVector = default(UnityEngine.Vector3);
		upVector = default(UnityEngine.Vector3);
		movingVector = default(UnityEngine.Vector3);
		collisionVector = default(UnityEngine.Vector3);
		posit = default(UnityEngine.Vector2);
	}

	public virtual void Start()
	{
		myTransform = transform;
		UnityEngine.Vector3 eulerAngles = myTransform.eulerAngles;
		x = eulerAngles.y;
		y = eulerAngles.x;
		// Freezing rotation stops physics from turning the camera against the rotation set here.
		if ((bool)GetComponent<UnityEngine.Rigidbody>())
		{
			GetComponent<UnityEngine.Rigidbody>().freezeRotation = true;
		}
	}

	public virtual void Vets(bool jj)
	{
		drag = jj;
	}

	public virtual void cam()
	{
		prevButtonRight = !prevButtonRight;
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		if (UnityEngine.Input.touchCount > 0)
		{
			Touch touch = UnityEngine.Input.GetTouch(0);
			posit = touch.deltaPosition;
			// Any touch cancels the swing-back mode toggled by cam(), so dragging always wins.
			prevButtonRight = false;
			x += posit.x * xSpeed * 0.02f;
			y -= posit.y * ySpeed * 0.02f;
		}
		if (prevButtonRight)
		{
			float num = target.eulerAngles.y;
			float current = myTransform.eulerAngles.y;
			// This eases from the camera's actual yaw toward the target's yaw each frame,
			// overwriting any drag value in x.
			x = UnityEngine.Mathf.LerpAngle(current, num, rotationDampening * UnityEngine.Time.deltaTime);
		}
		// Zoom is proportional to the current distance, so steps feel even at any range: at
		// distance 10 with a wheel value of 0.1 and zoomRate 1, the camera moves 1 unit closer.
		distance -= UnityEngine.Input.GetAxis("Mouse ScrollWheel") * zoomRate * UnityEngine.Mathf.Abs(distance);
		distance = UnityEngine.Mathf.Clamp(distance, minDistance, maxDistance);
		y = ClampAngle(y, yMinLimit, yMaxLimit);
		UnityEngine.Quaternion quaternion = UnityEngine.Quaternion.Euler(y, x, 0f);
		UnityEngine.Vector3 vector = new UnityEngine.Vector3(0f, 0f - targetHeight, 0f) - quaternion * UnityEngine.Vector3.right * targetRight;
		myTransform.rotation = quaternion;
		myTransform.position = target.position - (quaternion * UnityEngine.Vector3.forward * (distance - distmod) + vector);
	}

	public static float ClampAngle(float angle, float min, float max)
	{
		// Only one 360-degree wrap is applied before clamping, so the result always ends within
		// min and max.
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return UnityEngine.Mathf.Clamp(angle, min, max);
	}
}
