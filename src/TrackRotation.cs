/// <summary>
/// Enum of two track directions, clockwise and cClockwise; clockwise is value 0.
/// </summary>
public enum TrackRotation{
	clockwise,
	cClockwise
}
