/*
 * Declares a unit-of-measure record with a read-write integer ID, Code, ExtCode, Name and Inactive
 * flag.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IPOA_UOMModel
    {
        int ID { get; set; }
        string Code { get; set; }
        string ExtCode { get; set; }
        string Name { get; set; }
        bool Inactive { get; set; }
    }
}
