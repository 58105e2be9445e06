
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The worksheet wizard's context: the state the wizard ended in.
    /// </summary>
    public class WizardDetailContext : PopUpDetailContext
    {
        public WorksheetWizardState WizardState { get; set; }
    }
}
