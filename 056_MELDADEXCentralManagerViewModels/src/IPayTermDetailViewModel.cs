/*
 * Declares read-write Code, ExtCode, Name and Inactive members for a pay term record.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IPayTermDetailViewModel
    {
        string Code { get; set; }
		string ExtCode { get; set; }
		string Name { get; set; }
		bool Inactive { get; set; }
    }
}
