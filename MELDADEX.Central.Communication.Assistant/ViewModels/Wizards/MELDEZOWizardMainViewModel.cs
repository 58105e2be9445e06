/*
 * Drives a linear wizard over views that a subclass registers in order; each view's DataContext is
 * its step view model, and CurrentView and CurrentContent both follow currentStep. Going forward
 * validates and saves the current step before advancing, so every earlier step's values are in the
 * shared config by the time a later step activates, while going back neither validates nor saves.
 * Finish validates and saves the current step, runs the controller's setup, and shuts the
 * application down only on success.
 */
using System.Collections.Generic;
using System.Windows;
using MELDADEX.Central.Communication.Assistant.Controllers;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Framework.MVVM.Managers;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Wizards
{
    /// <summary>
    /// The wizard's window: the steps RegisterContents names, one at a time. Next checks and saves
    /// the step shown into the config; Finish does so for the last one and has the controller set
    /// up the service.
    /// </summary>
    public abstract class MELDEZOWizardMainViewModel : ViewModelBase, IRMHCWizardMainViewModel
    {
        private readonly IRMHCWizardController controller;
        private readonly List<IView> contents = new List<IView>();
        private int currentStep;

        protected MELDEZOWizardMainViewModel(IRMHFlashConfigManager configManger, IRMHCWizardController controller)
        {
            ConfigManager = configManger;
            this.controller = controller;
            // RegisterContents runs inside the base constructor, before the subclass constructor
            // body, and must register at least one view, since OnCurrentStepChanged then reads
            // contents[0].
            RegisterContents();
            OnCurrentStepChanged();
        }

        public IRMHFlashConfigManager ConfigManager { get; }

        public IView CurrentView => contents[currentStep];

        public IRMHCWizardStepViewModel CurrentContent => (IRMHCWizardStepViewModel)CurrentView.DataContext;

        public bool IsFirstStep => currentStep == 0;

        public bool IsLastStep => currentStep == contents.Count - 1;

        protected abstract void RegisterContents();

        protected void RegisterContent<TView>() where TView : IView
        {
            // Views come from the controller's service provider, and CurrentContent casts each
            // view's DataContext, so every registered view must end up with an
            // IRMHCWizardStepViewModel or that cast throws InvalidCastException.
            var view = controller.ServiceProvider.GetService<TView>();
            ViewManager.AttachViewModel(view);
            contents.Add(view);
        }

        public void Back()
        {
            if (!IsFirstStep)
            {
                currentStep--;
                OnCurrentStepChanged();
            }
        }

        public void Next()
        {
            // Failed validation keeps the wizard on the same step, with the step's ErrorMessage
            // giving the reason.
            if (!IsLastStep && CurrentContent.Validate())
            {
                CurrentContent.Save();
                currentStep++;
                OnCurrentStepChanged();
            }
        }

        public void Finish()
        {
            if (!CurrentContent.Validate())
            {
                return;
            }
            CurrentContent.Save();
            // A non-empty string from the controller means failure: the wizard stays open with the
            // config already saved, so the user can correct it and try again.
            var error = controller.Finish();
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, CurrentContent.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            MessageBox.Show("The service is set up.", CurrentContent.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            // The application shuts down only after the controller reports success.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Activate runs before the notifications, so the new step has loaded its values by the
        /// time the bindings re-read CurrentContent.
        /// </summary>
        protected virtual void OnCurrentStepChanged()
        {
            CurrentContent.Activate();
            OnPropertyChanged(nameof(CurrentView));
            OnPropertyChanged(nameof(CurrentContent));
            OnPropertyChanged(nameof(IsFirstStep));
            OnPropertyChanged(nameof(IsLastStep));
        }
    }
}
