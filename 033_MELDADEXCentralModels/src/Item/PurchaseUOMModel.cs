/*
 * A purchase unit of measure with a quantity.
 */
namespace MELDADEX.Central.Models.Item
{
    public class PurchaseUOMModel : IdCodeName
    {
        public double Quantity { get; set; }
    }
}
