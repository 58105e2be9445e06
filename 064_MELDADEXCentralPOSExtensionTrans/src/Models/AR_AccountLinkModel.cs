using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;

namespace MELDADEX.Central.POS.Extension.Transaction.Models
{
	/// <summary>
	/// Represent the account link model (AR_AccountLink from central data)
	/// </summary>
	public class AR_AccountLinkModel : BaseModel, IAR_AccountLink
	{
		/// <summary>
		/// Gets or sets the link identifier.
		/// </summary>
		/// <value>
		/// The link identifier.
		/// </value>
		public int LinkID { get; set; }

		/// <summary>
		/// Gets or sets the type of the link.
		/// </summary>
		/// <value>
		/// The type of the link.
		/// </value>
		public byte LinkType { get; set; }

		/// <summary>
		/// Gets or sets the account identifier.
		/// </summary>
		/// <value>
		/// The account identifier.
		/// </value>
		public int AccountID { get; set; }

		/// <summary>
		/// Gets or sets the synchronize unique identifier.
		/// </summary>
		/// <value>
		/// The synchronize unique identifier.
		/// </value>
		public Guid SyncGuid { get; set; }
	}
}
