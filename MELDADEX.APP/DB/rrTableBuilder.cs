/*
 * Declares a delegate type that returns an rrTable table schema for a string key.
 */
namespace MELDADEX.APP.DB
{
	public delegate rrTable rrTableBuilder(string key);
}
