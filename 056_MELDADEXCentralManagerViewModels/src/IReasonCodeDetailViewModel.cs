/*
 * Declares a reason code contract: a code, a description, an integer Type picked from the
 * IdAndName Types list, optional start and end dates, and SelectRecordWithID taking an object id.
 */
using System;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
	public interface IReasonCodeDetailViewModel
    {
		string Code { get; set; }
		string Description { get; set; }
		IdAndName[] Types { get; set; }
		DateTime? StartDate { get; set; }
		DateTime? EndDate { get; set; }
		int Type { get; set; }
		void SelectRecordWithID(object recordId);
	}
}
