/// <summary>
/// Values are distinct powers of two, so directions can be OR-combined.
/// </summary>
public enum TweenDirection{
	None = 0,
	Left = 1,
	Right = 2,
	Up = 4,
	Down = 8
}
