/*
 * Sine and cosine read from a table of one turn in 4096 steps, for the easing curves.
 */
public static class SinLookup
{
	private const int STEPS = 4096;
	private static readonly float[] table = CreateTable();

	private static float[] CreateTable()
	{
		float[] values = new float[STEPS];
		for (int i = 0; i < STEPS; i++)
		{
			values[i] = (float)System.Math.Sin(i * 2 * System.Math.PI / STEPS);
		}
		return values;
	}

	public static float SinWithRadian(float _radian)
	{
		int index = (int)System.Math.Round(_radian / (2 * System.Math.PI) * STEPS) % STEPS;
		return table[index < 0 ? index + STEPS : index];
	}

	public static float CosWithRadian(float _radian)
	{
		return SinWithRadian(_radian + (float)(System.Math.PI / 2));
	}
}
