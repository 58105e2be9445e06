/*
 * Declares read-write Details, Code, Description and Title strings, plus integer Sequence and
 * DimID values, for a matrix dimension detail entry.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IMatrixDimDetailsPropDetailViewModel
    {
        string Details { get; set; }
        int Sequence { get; set; }
        string Code { get; set; }
        string Description { get; set; }
        string Title { get; set; }
        int DimID { get; set; }

       
    }
}
