namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The wizard's state when the PO planner makes master purchase orders: how many were made.
    /// </summary>
    public class WorksheetWizardMasterPOState : WorksheetWizardState
    {
        public int MasterPOCount { get; set; }
    }
}
