using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the initialization parameters to open the purchase history dialog.
	/// </summary>
	public class InitPurchaseHistoryDialogArgument : InitRHDialogArgument
	{
		
		/// <summary>
		/// Gets or Sets the selected customer.
		/// </summary>
		/// <value>
		/// The selected customer.
		/// </value>
		public ICustomer Customer { get; set; }
	}
}
