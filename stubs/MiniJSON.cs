/*
 * Stand-in for the MiniJSON script (Json.Serialize): hands the work on to the framework's
 * System.Text.Json.
 */
namespace MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			return System.Text.Json.JsonSerializer.Serialize(obj);
		}
	}
}
