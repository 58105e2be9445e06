using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A discount a worksheet can apply to items, and where it comes from.
    /// </summary>
    public class UserDiscountModel : IdAndName
    {
        public DiscountType DiscountType { get; set; }
    }
}
