/*
 * Shows the entry assembly's version in an information dialog whose OK closes it with a null
 * result.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using System.Reflection;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class WAMInformationViewModel : RHDialogViewModelBase
    {
        #region Variables
        private string version;
        #endregion

        #region Constructors

        public WAMInformationViewModel()
        {
            // Read once when the view model is built; the setter raises change notification only
            // when the text differs.
            Version = Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        #endregion Constructors

        #region Properties

        public string Version
        {
            get { return version; }
            set
            {
                if (version != value)
                {
                    version = value;
                    this.NotifyPropertyChanged("Version");
                }
            }
        }

        #endregion Properties

        #region Methods
        protected override void OnExecuteOkCommand(object parameter)
        {
            Close(null);
        }
        #endregion
    }
}
