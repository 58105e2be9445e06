/*
 * Contracts for a record with an integer ID and for one that can delete itself.
 */
namespace MELDADEX.APP.BO
{
	public interface IRecord
	{
		int ID { get; }
	}

	public interface IRecordDelete
	{
		void Delete();
	}
}
