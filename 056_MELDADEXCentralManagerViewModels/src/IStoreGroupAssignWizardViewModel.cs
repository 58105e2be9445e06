/*
 * Declares the store-group assignment wizard as a paged view. PageIndex moves between the get-only
 * MinPageIndex and MaxPageIndex. Members are grouped by step: picking source groups, building a
 * filter, choosing an entity type and filter ids, the dependency option, progress, results, and
 * finishing. The choices made on each page are read back through get-only properties. The
 * interface itself enforces no bounds on PageIndex and no order of calls.
 */
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System;
using System.Collections.Generic;


namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IStoreGroupAssignWizardViewModel
    {
        int PageIndex { get; set; }
        int MinPageIndex { get; }
        int MaxPageIndex { get; }

        // Wizard page title section
        string PageHeader { get; set; }
        string PageSubHeader { get; set; }
        void HideShowHeaderPanel(bool hide);

        // Step 1: Source selection
        IEnumerable<EntityStoreGroupModel> SelectedStoreGroups { get; }
        IEnumerable<EntityStoreGroupModel> TargetStoreGroups { get; }
        void InitializeDestinationStoreGroup(IEnumerable<EntityStoreGroupModel> storeGroups);

        // Step 2: Filter
        void InitializeFilter(IModuleContext context, rrTable query);
        string FilterCondition { get; }

        // Step 3: Select Entity
        void InitialiseStoreGroupEntities(IEnumerable<Tuple<string, Type>> supportedEntities);
        Tuple<string, Type> SelectedEntity { get; }
        WizardFilterType FilterType { get; }
        int[] SelectedFilterIds { get; }
        void SetFilterListBox(IdAndName[] idAndName);

        // Step 5: Select Target Store Group
        bool IncludeDependancies { get; }

        // Step 6: Result
        Dictionary<EntityStoreGroupModel, IEnumerable<Guid>> ResultSet { get; }
        /// <summary>
        /// CloseProgress, InitProcess and ShowProgress together let the caller report a running
        /// assignment, with ShowProgress taking the message text.
        /// </summary>
        void CloseProgress();
        void InitProcess();
        void ShowProgress(string progress);
        /// <summary>
        /// This method is generic, so one method can load result rows of any entry type.
        /// </summary>
        void LoadResult<T>(IEnumerable<T> entries);

        // Step 7: Finished
        void FinishWizard();
    }
}
