/*
 * Supplier selection modes counting from SelectedSupplier at 0 to Selected at 4.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum SupplierItemSelectionMode
    {
        SelectedSupplier = 0,
        PrimarySupplier,
        LowestCostSupplier,
        Minimum,
        Selected,
    }
}
