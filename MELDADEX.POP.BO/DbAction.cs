using System.Data.SqlClient;

namespace MELDADEX.POP.BO
{
    /// <summary>
    /// One batch of an administration script, and how a batch runs.
    /// </summary>
    public class DbAction
    {
        public DbAction(string command)
        {
            Command = command;
        }

        public string Command { get; }

        /// <summary>
        /// Runs the batch in the transaction (on its connection).
        /// </summary>
        public static void ExecuteScript(string command, SqlTransaction transaction)
        {
            using (var cmd = new SqlCommand(command, transaction.Connection, transaction) { CommandTimeout = 0 })
            {
                cmd.ExecuteNonQuery();
            }
        }
    }
}
