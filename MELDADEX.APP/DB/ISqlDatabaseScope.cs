using System;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.APP.DB
{
	/// <summary>
	/// Default is 0 and is what an unset field holds.
	/// </summary>
	public enum SqlDatabaseScopeType
	{
		Default,
		Private,
		Shared
	}

	/// <summary>
	/// Readers returned here hold their connection until the caller disposes them.
	/// </summary>
	public interface ISqlDatabaseScope
	{
		SqlDatabase Database { get; }
		SqlDatabaseScopeType Type { get; }
		/// <summary>
		/// The CommandType overloads take raw text, so any values in it are not parameters.
		/// </summary>
		SqlDataReader ExecuteReader(SqlCommand command);
		SqlDataReader ExecuteReader(CommandType commandType, string commandText);
		object ExecuteScalar(SqlCommand command);
		object ExecuteScalar(CommandType commandType, string commandText);
		int ExecuteNonQuery(SqlCommand command);
		int ExecuteNonQuery(CommandType commandType, string commandText);
	}

	/// <summary>
	/// Specifes whether database pool manager or system transaction compensation used to maintain isolation
	/// </summary>
	public enum SqlDatabaseTranManager
	{
		/// <summary>
		/// Defaults to Sql
		/// </summary>
		Default,
		/// <summary>
		/// Maintains transactions using client-side Sql strings
		/// </summary>
		Sql,
		/// <summary>
		/// Maintains transactions using System.Transactions
		/// </summary>
		System

	}

}
