using System.Data.SqlClient;
using MELDADEX.Communication.Core.Generators;

namespace MELDADEX.Central.Communication.Generators
{
    /// <summary>
    /// A store hub's generator: the business object of a rule file from the rows of the store
    /// database that the given queries return.
    /// </summary>
    public class MELDEZOClientSqlBOGenerator : SqlBOGenerator
    {
        public MELDEZOClientSqlBOGenerator(SqlConnection connection)
            : base(connection)
        {
        }
    }
}
