/*
 * A memberless IView marker for the welcome page's view.
 */
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.Views.Wizards
{
    public interface IRMHCWizardWelcomeView : IView
    {
    }
}
