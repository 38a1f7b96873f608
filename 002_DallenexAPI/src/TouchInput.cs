using UnityEngine;

/// <summary>
/// One touch (or the mouse while its button is down), from the moment it goes down until it is
/// lifted. It stays a click while it has moved less than clickDistance pixels.
/// </summary>
public class TouchInput : IInput
{
	public static float clickDistance = 10f;

	CameraInputHandler inputCamera;
	int id;
	float startTime;
	Vector2 startPosition;
	Vector2 lastPosition;
	Vector2 position;
	Vector2 smoothDelta;
	bool isClick = true;

	public TouchInput(CameraInputHandler inputCamera, int id, Vector2 position)
	{
		this.inputCamera = inputCamera;
		this.id = id;
		startTime = Time.time;
		startPosition = lastPosition = this.position = position;
	}

	public Vector2 LastPosition() { return lastPosition; }
	public Vector2 GetPosition() { return position; }
	public Vector2 DeltaMovement() { return position - lastPosition; }
	public Vector2 SmoothDeltaMovement() { return smoothDelta; }
	public Vector2 GlobalMovement() { return position - startPosition; }
	public bool IsConsideredClick() { return isClick; }
	public int getId() { return id; }
	public float GetDuration() { return Time.time - startTime; }
	public CameraInputHandler GetInputCamera() { return inputCamera; }

	public void Update()
	{
		lastPosition = position;
		position = Input.mousePosition;
		smoothDelta = smoothDelta * 0.5f + DeltaMovement() * 0.5f;
		if (GlobalMovement().magnitude >= clickDistance)
		{
			isClick = false;
		}
	}
}
