using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// The Interface of Journal Model
	/// </summary>
	[MetaData.InterfaceMetadata("IJournal", "IJournal", "84BF0D5D-E66C-4613-B123-0D7B384B8810", true, false, "Model")]
	public interface IJournal : BaseClasses.IModel, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		int ID { get; set; }

		/// <summary>
		/// Gets or sets the store id.
		/// </summary>
		/// <value>The store id.</value>
		int StoreID { get; set; }

		/// <summary>
		/// Gets or sets the time of the journal record.
		/// </summary>
		/// <value>The time of the journal record.</value>
		System.DateTime Time { get; set; }

		/// <summary>
		/// Gets or sets the type of the transaction.
		/// </summary>
		/// <value>The type of the transaction.</value>
		TransactionType TransactionType { get; set; }

		/// <summary>
		/// Gets or sets the reference id.
		/// </summary>
		/// <value>The reference id.</value>
		int ReferenceID { get; set; }

		/// <summary>
		/// Gets or sets the cashier id.
		/// </summary>
		/// <value>The cashier id.</value>
		int CashierID { get; set; }

		/// <summary>
		/// Gets or sets the customer id.
		/// </summary>
		/// <value>The customer id.</value>
		int CustomerID { get; set; }

		/// <summary>
		/// Gets or sets the order history id.
		/// </summary>
		/// <value>The order history id.</value>
		int OrderHistoryID { get; set; }

		/// <summary>
		/// Gets or sets the batch number.
		/// </summary>
		/// <value>The batch number.</value>
		int BatchNumber { get; set; }

		/// <summary>
		/// Gets or sets the receipt text.
		/// </summary>
		/// <value>The receipt text.</value>
		string ReceiptText { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IJournal"/> is compressed.
		/// </summary>
		bool Compressed { get; set; }

		/// <summary>
		/// Customer and Cashier are set apart from CustomerID and CashierID. Nothing in the
		/// contract keeps each pair in step.
		/// </summary>
		ICustomer Customer { get; set; }

		ICashier Cashier { get; set; }

		/// <summary>
		/// The receipt exists as bytes here and as the strings ReceiptText and Receipt. Compressed
		/// flags whether this journal is compressed.
		/// </summary>
		byte[] ReceiptCompressed { get; set; }

		/// <summary>
		/// PrinterNumber is a string here, while IJournalFactory.GetByTransactionAndPrinterName
		/// takes an int printer number.
		/// </summary>
		string PrinterNumber { get; set; }

		/// <summary>
		/// Register and RegisterID are two separate int properties. Set each one explicitly.
		/// </summary>
		int Register { get; set; }

		string Receipt { get; set; }

		string Number { get; set; }

		string Page { get; set; }

		string Zoom { get; set; }

		int TransactionNumber { get; set; }

		string CustomerName { get; set; }

		decimal Total { get; set; }

		string AccountNumber { get; set; }

		int RegisterID { get; set; }

		bool IsGift { get; set; }
	}
}
