/*
 * Declares a tare contract with a label, decimal Fixed and Percent values, and record selection by
 * int id.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
	public interface ITaresDetailViewModel
    {
		string Label { get; set; }
        decimal Fixed { get; set; }
        decimal Percent { get; set; }
        void SelectRecordWithID(int currentRecordId); 
    }
}
