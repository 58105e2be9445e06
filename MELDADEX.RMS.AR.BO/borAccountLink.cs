/*
 * Holds one AR_AccountLink row's fields and deletes that row by ID on the database context's
 * default scope.
 */
using System.Data.SqlClient;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// A customer linked to an AR account (AR_AccountLink).
    /// </summary>
    public class borAccountLink
    {
        private readonly IBusinessContext _context;

        public borAccountLink(IBusinessContext context)
        {
            _context = context;
        }

        public int ID { get; set; }
        public int AccountID { get; set; }
        public int LinkID { get; set; }
        public string Number { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }

        /// <summary>
        /// Removes the link.
        /// </summary>
        public void Delete()
        {
            // ID must already be set; the delete matches on ID alone and removes at most that one
            // row.
            var cmd = new SqlCommand("DELETE FROM [AR_AccountLink] WHERE [ID] = @id");
            cmd.Parameters.AddWithValue("@id", ID);
            ((IDatabaseContext)_context).Database.DefaultScope.ExecuteNonQuery(cmd);
        }
    }
}
