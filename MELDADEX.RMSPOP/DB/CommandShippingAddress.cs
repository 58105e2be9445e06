using System.Data.SqlClient;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// The legacy commands on a customer's shipping addresses (ShipTo).
    /// </summary>
    public class CommandShippingAddress
    {
        public void DeleteShippingAddress(SqlTransaction transaction, int id)
        {
            using (var command = new SqlCommand("DELETE FROM [ShipTo] WHERE [ID] = @ID", transaction.Connection, transaction))
            {
                command.Parameters.AddWithValue("@ID", id);
                command.ExecuteNonQuery();
            }
        }
    }
}
