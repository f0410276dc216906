/*
 * Stand-in for the C#-SQLite client (Community.CsharpSqlite.SQLiteClient): a thin shim over the
 * served package Microsoft.Data.Sqlite, which does the real work.
 */
namespace Community.CsharpSqlite.SQLiteClient
{
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		public SqliteConnection(string connectionString) : base(connectionString)
		{
		}
	}
}
