namespace SelneRia.POS.Views.Dialogs
{
    using SelneRia.POS.Core.Controls;
	using SelneRia.POS.Core.Shared.BaseClasses;
	using SelneRia.POS.Core.Shared.Contracts.Arguments;
	using SelneRia.POS.Core.Shared.Contracts.Views;
	using SelneRia.POS.Views.Dialogs.ViewModels;
	using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
	using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Interaction logic for CurrencyCalculatorControl.xaml
    /// </summary>
    public partial class CurrencyCalculatorControl : BaseRHLookupControl, ICurrencyCalculatorControl, IRHControl
    {
        /// <summary>
        /// The control is built by calling this constructor directly, since this class has no MEF
        /// Export attribute, unlike the other dialogs here.
        /// </summary>
        public CurrencyCalculatorControl()
        {
            this.InitializeComponent();
        }

		#region override

		/// <summary>
		/// Gets the data grid.
		/// </summary>
		/// <value>The data grid.</value>
		public override RadGridView DataGrid
        {
            get
            {
                // Returns the grid named PART_DataGrid in the XAML, so renaming that element there
                // means changing this getter too.
                return this.PART_DataGrid;
            }
        }

		#endregion

		#region override

		#region init control

		/// <summary>
		/// Initializes the control.
		/// </summary>
		/// <param name="argument">The argument.</param>
		protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
			
		}

		/// <summary>
		/// Creates the view model.
		/// </summary>
		/// <returns>RHDialogViewModelBase.</returns>
		protected override RHDialogViewModelBase OnCreateViewModel()
        {
			// A new view model is built on every call, so no view model is shared between dialog
			// instances.
			CurrencyCalculatorViewModel result = new CurrencyCalculatorViewModel();
			return result;
        }

		#endregion

		#endregion
	}
}
