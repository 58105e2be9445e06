/*
 * Control based on BaseRHControl that exposes its DataContext through an explicit IView
 * implementation, so view models can bind to it through IView.
 */
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.CustomExtension.Framework.MVVM
{
    public class RHDialogView : BaseRHControl, IView
    {
        public RHDialogView()
        {
        }

        object IView.DataContext
        {
            get
            {
                return base.DataContext;
            }
            set
            {
                base.DataContext = value;
            }
        }
    }
}
