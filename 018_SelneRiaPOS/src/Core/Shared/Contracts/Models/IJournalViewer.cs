/*
 * Describes a journal entry as viewed, with batch, store, customer and cashier identifiers, the
 * register, receipt text and number, time, transaction type, and page and zoom values.
 */
using System;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// The Interface of JournalViewer Model
	/// </summary>
	[MetaData.InterfaceMetadata("IJournalViewer", "IJournalViewer", "A423179B-7D80-45B8-A686-EA91A05EAF9B", true, false, "Model")]
	public interface IJournalViewer : BaseClasses.IModel, INotifyPropertyChanged
	{
		#region Properties
		/// <summary>
		/// The journal viewer's ID
		/// </summary>
		int ID { get; set; }

		int BatchNumber { get; set; }

		int StoreID { get; set; }

		int CustomerID { get; set; }

		int CashierID { get; set; }

		int Register { get; set; }

		string Receipt { get; set; }

		string Number { get; set; }

		/// <summary>
		/// It carries both CashierID and a Cashier object, and likewise CustomerID and Customer;
		/// the contract does not keep the pairs in step.
		/// </summary>
		ICashier Cashier { get; set; }

		DateTime Time { get; set; }

		TransactionType TransactionType { get; set; }

		ICustomer Customer { get; set; }

		string Page { get; set; }

		string Zoom { get; set; }
		#endregion
	}
}
