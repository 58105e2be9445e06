/*
 * View model that exposes every custom button from Transaction. The collection is fetched on the
 * first read of CustomButtons, and that same instance is returned on every later read.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.ObjectModel;
namespace SelneRia.POS.Views.TaskPad.ViewModels
{
    public class CustomButtonViewModel : BaseViewModel
    {
        ObservableCollection<ICustomButtons> customButtons;
        public ObservableCollection<ICustomButtons> CustomButtons
        {
            get
            {
                if (customButtons == null)
                {
                    customButtons = GetCustomButtons();
                }
                return customButtons;
            }
        }
        private ObservableCollection<ICustomButtons> GetCustomButtons()
        {
            return Transaction.CustomButtons_GetAll();
        }
    }
}
