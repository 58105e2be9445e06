using System;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A context for a screen opened over another: what it lists, the filter table it offers, and what to do when it closes.
    /// </summary>
    public class PopUpDetailContext : DetailContext
    {
        public Action OnPopupDialogClosed { get; set; }
        /// <summary>
        /// Told the worksheet a worksheet card saved or approved (its purchase order or transfer model for those kinds).
        /// </summary>
        public Action<MELDADEX.Central.Models.WorksheetModel> OnWorksheetUpdated { get; set; }
    }
}
