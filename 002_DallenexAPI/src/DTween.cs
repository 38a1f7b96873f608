using System;

public class DTween {
	public enum Easing {
		LINEAR,
		EASEOUTSINE
	}

	/// <summary>The eased fraction for a linear fraction t of 0..1.</summary>
	public static float Ease(Easing easing, float t) {
		return easing == Easing.EASEOUTSINE ? (float)Math.Sin(t * Math.PI / 2) : t;
	}
}
