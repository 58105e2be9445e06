/*
 * Holds the settings for a two-line pole display message, tied to a store by StoreID. Each line
 * has its own text, effect, update rate and scroll change size, plus a flag for showing date and
 * time.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
	public class PoleDisplayMessageModel : BaseModel, IPoleDisplayMessage
	{
		[Key]
		public int ID
		{
			get;
			set;
		}
		public string Description
		{
			get;
			set;
		}
		public string MessageLine1
		{
			get;
			set;
		}
		public short EffectLine1
		{
			get;
			set;
		}
		public short UpdateRateLine1
		{
			get;
			set;
		}
		public bool DateAndTimeLine1
		{
			get;
			set;
		}
		public short ScrollChangeSizeLine1
		{
			get;
			set;
		}
		public string MessageLine2
		{
			get;
			set;
		}
		public short EffectLine2
		{
			get;
			set;
		}
		public short UpdateRateLine2
		{
			get;
			set;
		}
		public bool DateAndTimeLine2
		{
			get;
			set;
		}
		public short ScrollChangeSizeLine2
		{
			get;
			set;
		}
		public int StoreID
		{
			get;
			set;
		}
	}
}
