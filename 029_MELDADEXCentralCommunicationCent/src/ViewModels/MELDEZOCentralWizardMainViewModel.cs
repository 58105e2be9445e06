using MELDADEX.Central.Communication.Assistant.Controllers;
using MELDADEX.Central.Communication.Assistant.ViewModels.Wizards;
using MELDADEX.Central.Communication.Assistant.Views.Wizards;
using MELDADEX.Central.Communication.Assistant.Helpers;
using MELDADEX.Communication.Flash.Managers;
using System.Windows;

namespace MELDADEX.Central.Communication.Central.Wizard.ViewModels
{
	/// <summary>
	/// Main view model of the central wizard
	/// </summary>
	public class MELDEZOCentralWizardMainViewModel : MELDEZOWizardMainViewModel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MELDEZOCentralWizardMainViewModel"/> class.
		/// </summary>
		/// <param name="configManger">The configuration manger.</param>
		/// <param name="controller">The controller.</param>
		public MELDEZOCentralWizardMainViewModel(IRMHFlashConfigManager configManger, IRMHCWizardController controller)
			: base(configManger, controller)
		{
		}

		/// <summary>
		/// Registers the contents.
		/// </summary>
		protected override void RegisterContents()
		{
			// Only these four views become wizard steps, although the controller also registers
			// stores, output and finalize views.
			RegisterContent<IRMHCWizardWelcomeView>();
			RegisterContent<IRMHCWizardConnectionStringView>();
			RegisterContent<IRMHCWizardHubConfigView>();
			RegisterContent<IRMHCWizardServicesConfigView>();
		}

		protected override void OnCurrentStepChanged()
		{
			// The base runs first, so CurrentContent already refers to the new step when its title
			// is copied into the window subtitle.
			base.OnCurrentStepChanged();
			WindowHelper.SetSubTitle(Application.Current.MainWindow, CurrentContent.Title);
		}
	}
}
