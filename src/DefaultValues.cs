/// <summary>
/// Gives the integers 0, 1 and 3 names as compile-time constants.
/// </summary>
public static class DefaultValues
{
	public const int ZERO = 0;
	public const int ONE = 1;
	public const int THREE = 3;
}
