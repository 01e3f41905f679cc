/// <summary>
/// Enum of three weather kinds, clear, rain and snow; clear is value 0.
/// </summary>
public enum WeatherType{
	clear,
	rain,
	snow
}
