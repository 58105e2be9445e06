using MELDADEX.Central.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.EntityStoreGroups
{
    /// <summary>
    /// Results are untyped objects and sgEntity pairs a table name with a System.Type, so callers
    /// must know the entry type.
    /// </summary>
    public interface IStoreGroupAssignWizardQueries
    {
        /// <param name="sgEntity">Item1 gets the StoreCatalogs Table
        /// Item2 Gets the Tax Model</param>
        Task<IEnumerable<object>> GetEntriesAsync(string filterCriteria, System.Tuple<string, System.Type> sgEntity);
    }
}
