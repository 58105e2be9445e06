using System.Collections.Generic;
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	/// <summary>
	/// Contract for the ISchedule entity
	/// </summary>
	[InterfaceMetadata("ISchedule", "ISchedule", "3a3abc22-c33d-40c6-984b-4026a2bbdc66", true, false, "Model")]
	public interface ISchedule : ICacheableModel, IModel, INotifyPropertyChanged
	{
		/// <summary>
		/// Segments link back through IScheduleSegment.ScheduleID. Keep that value equal to this ID
		/// for every entry in ScheduleSegments.
		/// </summary>
		int ID { get; set; }
		int HQID { get; set; }
		string Description { get; set; }
		int Increment { get; set; }
		/// <summary>
		/// The ScheduleSegment objects of this schedule
		/// </summary>
		List<IScheduleSegment> ScheduleSegments { get; set; }
	}
}
