/*
 * Declares an async refresh that takes a resetSort flag, separate from the parameterless refresh
 * in IParentGridManipulator.
 */
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IParentGridManipulatorextend
    {
        Task RefreshDataAsync(bool resetSort);
    }
}
