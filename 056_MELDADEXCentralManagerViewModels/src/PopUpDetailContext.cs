using System;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A context for a screen opened over another: what it lists, the filter table it offers, and what to do when it closes.
    /// </summary>
    public class PopUpDetailContext : DetailContext
    {
        public bool IsMultipleStoreInOneWorksheet { get; set; }
        public Action OnPopupDialogClosed { get; set; }
    }
}
