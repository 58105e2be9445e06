using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// This class describes the voucher.
	/// </summary>
	public class VoucherEntry : BaseModel, IVoucherEntry
	{
		/// <summary>
		/// Gets or sets the amount.
		/// </summary>
		/// <value>
		/// The amount.
		/// </value>
		public decimal Amount { get; set; }

		/// <summary>
		/// Gets or sets the date.
		/// </summary>
		/// <value>
		/// The date.
		/// </value>
		public DateTime Date { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		[Key]
		public new int ID { get; set; }

		/// <summary>
		/// Gets or sets the store identifier.
		/// </summary>
		/// <value>
		/// The store identifier.
		/// </value>
		public int StoreID { get; set; }

		/// <summary>
		/// Gets or sets the tender identifier.
		/// </summary>
		/// <value>
		/// The tender identifier.
		/// </value>
		public int TenderEntryID { get; set; }

		/// <summary>
		/// Gets or sets the transaction identifier.
		/// </summary>
		/// <value>
		/// The transaction identifier.
		/// </value>
		public int TransactionEntryID { get; set; }

		/// <summary>
		/// Gets or sets the transaction number.
		/// </summary>
		/// <value>
		/// The transaction number.
		/// </value>
		public int TransactionNumber { get; set; }

		/// <summary>
		/// Gets or sets the voucher identifier.
		/// </summary>
		/// <value>
		/// The voucher identifier.
		/// </value>
		public int VoucherID { get; set; }

		/// <summary>
		/// Gets or sets the voucher online identifier.
		/// </summary>
		/// <value>
		/// The voucher online identifier.
		/// </value>
		public int voucheronlineID { get; set; }
	}
}
