/*
 * Lets a child view refresh its parent grid, select a row by ID and build a detail context for a
 * row ID.
 */
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    public interface IParentGridManipulator
    {
        Task RefreshDataAsync();

        void SelectRecordWithID(int currentRecordId);

        DetailContext GenerateDataContextForRowWithId(int rowId);
    }
}
