using System;
using System.Collections.Generic;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// What the worksheet wizard has gathered: how items are picked (filter kind, the picked ids
    /// or item filter), whether inactive items are left out, and the worksheets made, one per
    /// store.
    /// </summary>
    public class WorksheetWizardState
    {
        public WizardFilterType Filter { get; set; }
        public List<int> FilterIds { get; } = new List<int>();
        public List<int> FilterMatrixItemIds { get; } = new List<int>();
        public string ItemFilter { get; set; }
        public bool ExcludeInActive { get; set; }
        public bool IsAccrossStores { get; set; }
        public WorksheetsAndStoresList WorksheetsAndStores { get; } = new WorksheetsAndStoresList();
    }
}
