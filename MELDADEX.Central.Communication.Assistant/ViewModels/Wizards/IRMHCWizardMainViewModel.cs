/*
 * Contract for the wizard window: the current step's view and view model, whether it is the first
 * or last step, and Back, Next and Finish.
 */
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    public interface IRMHCWizardMainViewModel
    {
        IView CurrentView { get; }

        IRMHCWizardStepViewModel CurrentContent { get; }

        bool IsFirstStep { get; }

        bool IsLastStep { get; }

        void Back();

        void Next();

        void Finish();
    }
}
