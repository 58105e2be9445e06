using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Framework.Helpers;

namespace MELDADEX.Central.Communication.Configuration
{
    public static class CentralConfigurationHelper
    {
        /// <summary>
        /// Whether the option's bit (position 1 the lowest) is set in HQConfiguration's options;
        /// false when there is no configuration row.
        /// </summary>
        public static async Task<bool> GetOptionsValue(SqlConnection connection, CentralConfigurationOption option)
        {
            var value = await DataHelpers.ExecuteScalarAsync(connection, "SELECT TOP (1) [HQOptions] FROM [HQConfiguration]");
            return value != null && !(value is DBNull) && ((Convert.ToInt32(value) >> (option.BytePosition - 1)) & 1) == 1;
        }
    }
}
