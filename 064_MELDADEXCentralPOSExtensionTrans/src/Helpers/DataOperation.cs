using System.Data;
using System.Data.SqlClient;
using MELDADEX.Central.Communication.Helpers;
using SelneRia.POS.Core.Shared.Helpers;

namespace MELDADEX.Central.POS.Extension.Transaction.Helpers
{
	/// <summary>
	/// The Data Operation class that contain the sql query execution.
	/// </summary>
	public class DataOperation
	{
		/// <summary>
		/// Funtion to Execute the NonQuery.
		/// </summary>
		/// <param name="sqlQuery">The sql query.</param>
		/// <returns>The number of rows affected.</returns>
		public static int ExecuteNonQuery(string sqlQuery)
		{
			int rowAffected;

			// The using block disposes the connection even if the command throws.
			using (SqlConnection conn = RHSqlConnectionHelper.CreateSqlConnection(RHSettingsBase.ConnectionString))
			{
				SqlCommand cmd = new SqlCommand(sqlQuery, conn);
				conn.Open();
				rowAffected = cmd.ExecuteNonQuery();
				conn.Close();
			}
			return rowAffected;
		}

		/// <summary>
		/// Function to Execute the Reader.
		/// </summary>
		/// <param name="sqlQuery">The sql query.</param>
		/// <returns>The Data reader value.</returns>
		public static SqlDataReader ExecuteReader(string sqlQuery)
		{
			SqlConnection conn = RHSqlConnectionHelper.CreateSqlConnection(RHSettingsBase.ConnectionString);
			SqlCommand cmd = new SqlCommand(sqlQuery, conn);
			conn.Open();
			// CloseConnection ties the connection to the reader. The caller must dispose the
			// reader, or the connection stays open.
			return cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}
	}
}
