/// <summary>
/// Enum of two times of day, day and night; day is value 0.
/// </summary>
public enum TimeOfDay{
	day,
	night
}
