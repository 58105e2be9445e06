/*
 * Holds one detail row with three serial-number fields. TransactionEntryID and ItemID link it to
 * an entry and an item, and StoreID links it to a store; every member is a plain auto-property
 * with no logic.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
	public class DetailModel : BaseModel, IDetail
	{
		#region Members
		[Key]
		public int ID
		{
			get;
			set;
		}
		public int HQID
		{
			get;
			set;
		}


		public DateTime LastUpdated
		{
			get;
			set;
		}
		public string SerialNumber2
		{
			get;
			set;
		}
		public string SerialNumber3
		{
			get;
			set;
		}
		public int StoreID
		{
			get;
			set;
		}

		public int TransactionEntryID
		{
			get;
			set;
		}
		public int ItemID
		{
			get;
			set;
		}
		public string SerialNumber
		{
			get;
			set;
		}
		public int Status
		{
			get;
			set;
		}
		#endregion
	}
}
