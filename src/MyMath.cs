/// <summary>
/// Gives a float's absolute value by negating negatives: -2.5 gives 2.5.
/// </summary>
public static class MyMath {
	public static float Abs(float _value) {
		return _value < 0 ? -_value : _value;
	}
}
