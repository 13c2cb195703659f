/*
 * Orbits the camera around target each frame after updates, with yaw x and pitch y seeded from its
 * own angles in Start. A touch drag turns the view and switches off follow mode, which cam
 * toggles; while follow is on, yaw eases toward the target's heading.
 */
using System;
using UnityEngine;

[Serializable]
public partial class VehicleCamera : MonoBehaviour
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
		fwd = default(Vector3);
		rightVector = default(Vector3);
		upVector = default(Vector3);
		movingVector = default(Vector3);
		collisionVector = default(Vector3);
		posit = default(Vector2);
	}

	public void Start()
	{
		myTransform = transform;
		Vector3 eulerAngles = myTransform.eulerAngles;
		x = eulerAngles.y;
		y = eulerAngles.x;
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}

	public void Vets(bool dragging)
	{
		drag = dragging;
	}

	public void cam()
	{
		prevButtonRight = !prevButtonRight;
	}

	public void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		// The 0.02 factor scales touch pixels to degrees: a 10-pixel drag adds 50 degrees of yaw
		// at xSpeed 250.
		if (Input.touchCount > 0)
		{
			posit = Input.GetTouch(0).deltaPosition;
			prevButtonRight = false;
			x += posit.x * xSpeed * 0.02f;
			y -= posit.y * ySpeed * 0.02f;
		}
		if (prevButtonRight)
		{
			x = Mathf.LerpAngle(myTransform.eulerAngles.y, target.eulerAngles.y, rotationDampening * Time.deltaTime);
		}
		// Zoom is proportional to distance: at 6, a 0.1 scroll step gives 5.4.
		distance -= Input.GetAxis("Mouse ScrollWheel") * zoomRate * Mathf.Abs(distance);
		distance = Mathf.Clamp(distance, minDistance, maxDistance);
		y = ClampAngle(y, yMinLimit, yMaxLimit);
		Quaternion rotation = Quaternion.Euler(y, x, 0f);
		Vector3 offset = new Vector3(0f, -targetHeight, 0f) - rotation * Vector3.right * targetRight;
		myTransform.rotation = rotation;
		// Subtracting offset raises the camera by targetHeight above the orbit point.
		myTransform.position = target.position - (rotation * Vector3.forward * (distance - distmod) + offset);
	}

	public static float ClampAngle(float angle, float min, float max)
	{
		// Only one wrap is applied, so -370 becomes -10 before the pitch clamp.
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
