/*
 * Declares the substitutes tab contract on IBaseToolbarViewModel and IBaseViewModel. It has a
 * get-only selected substitute, loading and refreshing of SubstituteSummary rows, and an async
 * try-add by item ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISubstitutesTabStandardItemDetailViewModel : IBaseToolbarViewModel, IBaseViewModel
    {
        SubstituteModel SelectedSubstitute { get; }
        /// <summary>
        /// This returns Task&lt;bool&gt;, so callers await it and branch on the result.
        /// </summary>
        Task<bool> TryAddNewSubstituteAsync(int itemId, int substituteItemId);
        void LoadSubstitues(IEnumerable<SubstituteSummary> substituteSummaries);
        void RefreshSubstituteList();
    }
}
