using UnityEngine;

public partial class VehicleCamera
{
	public Transform target;
	public float targetHeight;
	public float distance;
	public int maxDistance;
	public int minDistance;
	public float xSpeed;
	public float ySpeed;
	public int yMinLimit;
	public int yMaxLimit;
	public int zoomRate;
	public float rotationDampening;
	public float theta2;
	public Vector3 fwd;
	public Vector3 rightVector;
	public Vector3 upVector;
	public Vector3 movingVector;
	public Vector3 collisionVector;
	public Vector2 posit;
	public float targetRight;
	public float distmod;
	public bool drag;
	public bool prevButtonRight;
	private Transform myTransform;
	private float x;
	private float y;
}
