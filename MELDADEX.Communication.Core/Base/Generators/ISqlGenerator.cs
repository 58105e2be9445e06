using System.Collections.Generic;
using System.Data.SqlClient;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Communication.Core.Base.Generators
{
    /// <summary>
    /// Turns the business objects a hub receives into SQL for its own database.
    /// </summary>
    public interface ISqlGenerator
    {
        List<SqlCommand> GenerateCommand(BusinessObject businessObject);
    }
}
