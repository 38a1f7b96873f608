/// <summary>
/// Item slot kinds HEAD, TORSO, LEGS and FEET, numbered 0 to 3.
/// </summary>
public enum ItemType {
	HEAD,
	TORSO,
	LEGS,
	FEET
}
