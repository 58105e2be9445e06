/*
 * Contract for the special tab of an ICW item screen: picture, notes, tax rate, reorder and
 * restock levels, and two flags.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface SpecialTabICWDetailViewModel : IBaseToolbarViewModel
    {
        string PictureName { get; set; }
        string Notes { get; set; }
        decimal TaxRate { get; set; }
        double ReorderPoint { get; set; }
        double RestockLevel { get; set; }
        bool Inactive { get; set; }
        bool ItemNotDiscountable { get; set; }
        string Picture { get; set; }
    }
}
