// Stand-in for the legacy AR account business object: reads an account (AR_Account) by ID.
using System.Data.SqlClient;
using MELDADEX.APP.BO;

namespace MELDADEX.RMS.AR.BO
{
    public class boAccount
    {
        private readonly IBusinessContext _context;

        public boAccount(IBusinessContext context)
        {
            _context = context;
        }

        public borAccount Get(int id, borAccountViewMode mode)
        {
            using (var connection = new SqlConnection(((BusinessContext)_context).Database.ConnectionString))
            using (var command = new SqlCommand("SELECT ID, Number, Name FROM AR_Account WHERE ID = @ID", connection))
            {
                command.Parameters.AddWithValue("@ID", id);
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    return reader.Read() ? new borAccount { ID = reader.GetInt32(0), Number = reader[1] as string, Name = reader[2] as string } : null;
                }
            }
        }
    }
}
