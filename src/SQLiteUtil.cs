/*
 * Connection strings for the SQLite files that ship with the game in its data folder, opened
 * read-only.
 */
using System.IO;
using UnityEngine;

public static class SQLiteUtil
{
	public static string GetConnectionString(string _fileName)
	{
		return "Data Source=" + Path.Combine(Application.streamingAssetsPath, _fileName) + ";Mode=ReadOnly";
	}
}
