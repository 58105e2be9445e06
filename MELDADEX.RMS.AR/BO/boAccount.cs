// Stand-in for the legacy AR account business object: reads an account (AR_Account) by ID or number.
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
            return Read("ID", id);
        }

        /// <summary>
        /// The account with this number, or null.
        /// </summary>
        public borAccount GetByNumber(string number)
        {
            return Read("Number", number);
        }

        private borAccount Read(string column, object value)
        {
            using (var connection = new SqlConnection(((BusinessContext)_context).Database.ConnectionString))
            using (var command = new SqlCommand("SELECT ID, Number, Name FROM AR_Account WHERE " + column + " = @Value", connection))
            {
                command.Parameters.AddWithValue("@Value", (object)value ?? System.DBNull.Value);
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    // Only the first row is read, or null is returned when none matches; 'as
                    // string' turns NULL Number or Name into null instead of throwing.
                    return reader.Read() ? new borAccount { ID = reader.GetInt32(0), Number = reader[1] as string, Name = reader[2] as string } : null;
                }
            }
        }
    }
}
