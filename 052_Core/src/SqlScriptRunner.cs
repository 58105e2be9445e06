using System;
using System.Collections.Generic;
using System.Text;
using MELDADEX.APP.DB;
using System.Data;
using System.IO;

/// <summary>
/// Script executor.
/// </summary>
static class SqlScriptRunner
{
	const string sql2005 = "DECLARE @dbname nvarchar(128) SELECT @dbname = db_name() if (SELECT compatibility_level FROM sys.databases WHERE [name] = @dbname) < 90 EXEC sp_dbcmptlevel @dbname, 90";

	/// <summary>
	/// Executing scripts.
	/// </summary>
	/// <param name="list">List of scripts.</param>
	/// <param name="database">The database contex.</param>
	public static void ExecuteScripts(List<DatabaseAdminScriptBase> list, SqlDatabase database)
	{
		// Runs directly on the database before the shared scope is created.
		if (database.SQL2005)
		{
			database.ExecuteNonQuery(CommandType.Text, sql2005);
		}

		// Each script is committed after AfterExecute, but the shared scope commits only once all
		// scripts succeed.
		using (SqlDatabaseScope scope = database.CreateScope(false))
		{
			foreach (DatabaseAdminScriptBase script in list)
			{
				script.BeforeExecute(scope);

				Stream[] streams = script.Scripts;

				int i;

				for (i = 0; i < streams.Length; i++)
				{
					ExecuteScript(streams[i], scope);
				}

				script.AfterExecute(scope);
				script.Commit(scope);
			}

			scope.Commit();
		}
	}

	/// <summary>
	/// Runs a script file of one's own (batches split at GO lines) in one transaction.
	/// </summary>
	public static void ExecuteFile(string fileName, SqlDatabase database)
	{
		using (SqlDatabaseScope scope = database.CreateScope(false))
		using (Stream stream = File.OpenRead(fileName))
		{
			ExecuteScript(stream, scope);
			scope.Commit();
		}
	}

	static void ExecuteScript(Stream stream, SqlDatabaseScope scope)
	{
		if (stream != null)
		{
			StreamReader reader = new StreamReader(stream);
			StringBuilder builder = new StringBuilder();
			
			string s;

			s = reader.ReadLine();
			while (s != null)
			{
				// A line holding only GO, in any case and with surrounding blanks, ends a batch. A
				// GO with an empty batch is skipped.
				if (s.Trim().ToUpper().CompareTo("GO") == 0)
				{
					if (builder.Length == 0)
					{
						s = reader.ReadLine();
						continue;
					}
					scope.ExecuteNonQuery(CommandType.Text, builder.ToString());
					builder.Remove(0, builder.Length);
				}
				else
				{
					// Empty lines and lines starting with -- are dropped. The rest are joined with
					// line breaks, so a -- comment ends at the end of its own line.
					if (s.Length > 1 && s.Substring(0, 2).CompareTo("--") != 0 || s.Length == 1)
					{
						if (builder.Length != 0)
						{
							builder.Append("\n");
						}
						builder.Append(s);
					}
				}
				s = reader.ReadLine();
			}

			// Text after the last GO still runs as a final batch.
			if (builder.Length != 0)
			{
				scope.ExecuteNonQuery(CommandType.Text, builder.ToString());
			}
		}
	}
}
