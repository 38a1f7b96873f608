using System;
using UnityEngine;

/// <summary>
/// Moves its object's local position from one point to another over duration seconds after delay,
/// then raises onComplete and removes itself.
/// </summary>
public class DMoveTween : MonoBehaviour {
	public DTween.Easing easing;
	public float duration = 0.5f;
	public float delay;

	public event Action onComplete;

	private Vector3 from;
	private Vector3 to;
	private float time;
	private bool moving;

	public void moveFromRelative(Vector3 offset) {
		Move(transform.localPosition + offset, transform.localPosition);
	}

	public void moveToRelative(Vector3 offset) {
		Move(transform.localPosition, transform.localPosition + offset);
	}

	void Move(Vector3 from, Vector3 to) {
		this.from = from;
		this.to = to;
		time = -delay;
		moving = true;
		transform.localPosition = from;
	}

	void Update() {
		if (!moving) return;
		time += Time.deltaTime;
		float t = duration > 0f ? Math.Min(time / duration, 1f) : 1f;
		transform.localPosition = from + (to - from) * DTween.Ease(easing, Math.Max(t, 0f));
		if (t >= 1f) {
			moving = false;
			if (onComplete != null) onComplete();
			Destroy(this);
		}
	}
}
