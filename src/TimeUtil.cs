/*
 * Time text for count-downs.
 */
public static class TimeUtil
{
	/// <summary>
	/// Whole seconds, rounded up, as minutes and seconds: 75.2 gives "01:16".
	/// </summary>
	public static string ConvertTime(float _seconds)
	{
		int total = (int)System.Math.Ceiling(_seconds);
		return string.Format("{0:00}:{1:00}", total / 60, total % 60);
	}
}
