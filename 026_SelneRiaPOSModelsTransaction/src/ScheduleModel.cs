/*
 * Names a schedule by ID, HQID, description and increment, and holds its list of segments.
 * ItemModel.IsOnSale walks ScheduleSegments for Schedule sales and treats a null list as no sale.
 */
namespace SelneRia.POS.Models.Transaction
{
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using SelneRia.POS.Core.Shared.BaseClasses;
	using SelneRia.POS.Core.Shared.Contracts.Models;

	/// <summary>
	/// Summary description for ScheduleModel.
	/// </summary>
	public class ScheduleModel : CacheableModelBase, ISchedule
	{
		#region ISchedule Members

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

		public string Description
		{
			get;
			set;
		}

		public int Increment
		{
			get;
			set;
		}

        public List<IScheduleSegment> ScheduleSegments 
        { 
            get; set; 
        }  

		#endregion
	}
}
