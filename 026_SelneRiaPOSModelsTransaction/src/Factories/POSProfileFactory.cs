using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using System.Linq;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Loads the POS profile linked to a register through RegisterExt.
    /// </summary>
    public class POSProfileFactory : FactoryBase<POSProfile, PosProfile>, SelneRia.POS.Core.Shared.Contracts.Models.POSProfileFactory
    {
        /// <summary>
        /// Sql to retrieve the POS Profile linked to a register
        /// </summary>
        private const string SQL_GET_BY_REGISTERID = "SELECT [MELDADEX_POSProfile].* " +
                                                     "from [RegisterExt] " +
                                                     "JOIN [MELDADEX_POSProfile] ON [MELDADEX_POSProfile].ID = [RegisterExt].POSProfileID " +
                                                     "WHERE [RegisterExt].RegisterID = @RegisterID";

        protected override string TableName
        {
            get { return "MELDADEX_POSProfile"; }
        }

        /// <summary>
        /// Gets the POS Profile linked to a register
        /// </summary>
        /// <param name="registerID">ID of the register to retrieve the POS profile for</param>
        /// <returns></returns>
        public POSProfile POSProfile_GetByRegisterID(int registerID)
        {
            using (SqlCommand command = new SqlCommand(SQL_GET_BY_REGISTERID))
            {
                command.Parameters.AddWithValue("@RegisterID", registerID);
                // Only the first linked profile is used; a register with no linked profile returns
                // null.
                POSProfile posProfile = OnExecuteQuery(command).FirstOrDefault();
                if (posProfile == null)
                {
                    return null;
                }
                // The Profile column is stored encrypted and is decrypted here, so callers get
                // plain text.
                posProfile.Profile = Cryptographer.Decrypt(posProfile.Profile);
                return posProfile;
            }
        }
    }
}
