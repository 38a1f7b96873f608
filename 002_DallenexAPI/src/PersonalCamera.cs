/*
 * Orbits the camera around a point. RotateAroundPlayer takes the height and the horizontal radius
 * from where the camera stands, and each Update moves it along the arc, facing the centre, until
 * the time runs out.
 */
using UnityEngine;

/// <summary>
/// A fighter's close-up camera: it circles the fighter from one angle to another.
/// </summary>
public class PersonalCamera : MonoBehaviour
{
	private bool isMoving;
	private float fromAngle;
	private float toAngle;
	private float duration;
	private float elapsed;
	private Vector3 centre;
	private float radius;
	private float height;

	public void RotateAroundPlayer(int fromAngle, int toAngle, float time, Vector3 pos)
	{
		this.fromAngle = fromAngle;
		this.toAngle = toAngle;
		this.duration = time;
		this.centre = pos;
		Vector3 offset = transform.position - pos;
		height = offset.y;
		offset.y = 0;
		radius = offset.magnitude;
		elapsed = 0;
		isMoving = true;
	}

	public void StopMovement()
	{
		isMoving = false;
	}

	void Update()
	{
		if (!isMoving) return;
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
		// Angles are in degrees, measured from +z toward +x. Going from 0 to 90 over 2 seconds
		// puts the camera at 45 degrees after 1 second.
		double angle = (fromAngle + (toAngle - fromAngle) * t) * System.Math.PI / 180;
		transform.position = centre + new Vector3((float)System.Math.Sin(angle) * radius, height, (float)System.Math.Cos(angle) * radius);
		transform.LookAt(centre);
		if (t >= 1f) isMoving = false;
	}
}
