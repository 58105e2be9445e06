using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// Grid controllers that find a record's row by a field's value rather than by row ID.
    /// </summary>
    public interface IGridMainpulatorCustom
    {
        DetailContext GenerateDataContextFor(KeyValuePair<string, object> fieldNameAndValue, bool isCopy = false);
        DetailContext GenerateDataContextFromDataSet(KeyValuePair<string, object> fieldNameAndValue, bool isCopy = false);
        Task RefreshDataOfCurrentRecord(KeyValuePair<string, object> fieldNameAndValue);
    }
}
