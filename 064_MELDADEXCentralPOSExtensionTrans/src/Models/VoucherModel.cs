using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the voucher.
	/// </summary>
	/// <seealso cref="SelneRia.POS.Core.Shared.BaseClasses.BaseModel" />
	/// <seealso cref="SelneRia.POS.Core.Shared.Contracts.Models.IVoucher" />
	public class VoucherModel : BaseModel, IVoucher
	{
		/// <summary>
		/// Gets or sets the balance.
		/// </summary>
		/// <value>
		/// The balance.
		/// </value>
		public decimal Balance { get; set; }

		/// <summary>
		/// Gets or sets the expiration date.
		/// </summary>
		/// <value>
		/// The expiration date.
		/// </value>
		public DateTime? ExpirationDate { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>
		/// The unique identifier.
		/// </value>
		[Key]
		public new int ID { get; set; }

		/// <summary>
		/// Gets or sets the item identifier.
		/// </summary>
		/// <value>
		/// The item identifier.
		/// </value>
		public int ItemID { get; set; }

		/// <summary>
		/// Gets or sets the number.
		/// </summary>
		/// <value>
		/// The number.
		/// </value>
		public string Number { get; set; }

		/// <summary>
		/// Gets or sets the store identifier.
		/// </summary>
		/// <value>
		/// The store identifier.
		/// </value>
		public int StoreID { get; set; }

		/// <summary>
		/// Gets or sets the voucher online identifier.
		/// </summary>
		/// <value>
		/// The voucher online identifier.
		/// </value>
		public int voucheronlineID { get; set; }

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; set; }

		/// <summary>
		/// Gets the status.
		/// </summary>
		/// <value>
		/// The status.
		/// </value>
		public string Status
		{
			// Status is recomputed from SerialStatus on every read and has no setter of its own.
			get
			{
				SerialStatus serialStatus = SerialStatus;
				// The switch works on the underlying int. -1 and any value other than 0 or 1 give
				// an empty string, and the two texts are fixed English literals.
				switch ((int)serialStatus)
				{
					case -1:
						return string.Empty;
					case 0:
						return "Not Sold";
					case 1:
						return "Sold";
					default:
						return string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets or sets the serial status.
		/// </summary>
		/// <value>
		/// The serial status.
		/// </value>
		public SerialStatus SerialStatus { get; set; }

		/// <summary>
		/// Gets or sets the new serial.
		/// </summary>
		/// <value>
		/// The new serial.
		/// </value>
		public ISerial NewSerial { get; set; }

		/// <summary>
		/// Gets or sets the serial identifier.
		/// </summary>
		/// <value>
		/// The serial identifier.
		/// </value>
		public int SerialID { get; set; }

		/// <summary>
		/// Gets or sets the voucher entries.
		/// </summary>
		/// <value>
		/// The voucher entries.
		/// </value>
		public ObservableCollection<IVoucherEntry> VoucherEntries { get; set; }

		/// <summary>
		/// Gets or Sets a value indicating whether [is global voucher].
		/// </summary>
		/// <value>
		/// <c>true</c> if [is global voucher]; otherwise, <c>false</c>.
		/// </value>
		public bool IsGlobalvoucher { get; set; }

		/// <summary>
		/// Gets or sets the item's unique identifier.
		/// </summary>
		/// <value>
		/// The item's sync unique identifier.
		/// </value>
		public Guid ItemSyncGuid { get; set; }
	}
}
