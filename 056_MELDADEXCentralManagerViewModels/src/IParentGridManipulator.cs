/*
 * Declares what a parent grid offers to its detail forms: an async refresh, record selection by an
 * object id, and a DetailContext built for a row id, optionally as a copy.
 */
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IParentGridManipulator
    {
        Task RefreshDataAsync();
        void SelectRecordWithID(object currentRecordId);
        /// <summary>
        /// IsCopy defaults to false, so callers that omit it get the non-copy context.
        /// </summary>
        DetailContext GenerateDataContextForRowWithId(int rowId, bool IsCopy = false);
    }
}
