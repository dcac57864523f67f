/*
 * Orbits a camera around target without stopping, advancing the yaw every frame and easing the
 * shown angles toward it. Start seeds yaw and pitch from the current rotation. LateUpdate then
 * places the camera distance units behind the smoothed rotation, after the target has moved for
 * the frame.
 */
using UnityEngine;

public class TCS_OrbitCamera : MonoBehaviour {

	public Transform target;
	public float x = 0.0f;
	public float y = 0.0f;
	public float smoothX = 0.0f;
	public float smoothY = 0.0f;
	public float distance = 10.0f;
	public float xSpeed = 5.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	void Start () 
	{
		var angles = transform.eulerAngles;
		x = angles.y;
		// Maps a pitch above 180 to a negative angle, e.g. 350 becomes -10, so the clamp against
		// yMinLimit works.
		y = angles.x > 180F ? angles.x - 360F : angles.x;

		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}

	void LateUpdate () 
	{
		if (target)
		{
			// Yaw advances by a fixed xSpeed*0.02 per frame plus 20 degrees a second; with xSpeed
			// 5 that adds 0.1 per frame on top.
			x += xSpeed * 0.02F + 20 * Time.deltaTime;
			// Lerping with Time.deltaTime*5 eases the shown angles toward the targets rather than
			// snapping.
			smoothX = Mathf.Lerp(smoothX, x, Time.deltaTime * 5.0f);
			smoothY = Mathf.Lerp(smoothY, y, Time.deltaTime * 5.0f);
			y = ClampAngle (y, yMinLimit, yMaxLimit); 
			Quaternion rotation = Quaternion.Euler(smoothY, smoothX, 0);
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			transform.rotation = rotation; 
			transform.position = position;
		}
	}

	static float ClampAngle (float angle, float min, float max) 
	{
		// Wraps by at most one turn and then clamps, e.g. 400 becomes 40, which stays within the
		// default -20 to 80.
		if (angle < -360F)
		{
			angle += 360F;
		}

		if (angle > 360F)
		{
			angle -= 360F;
		}

		return Mathf.Clamp (angle, min, max);
	}
}
