using System.Globalization;

namespace SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter
{
    /// <summary>
    /// Build takes no arguments and returns nothing, so whatever it produces lives on the
    /// implementing object.
    /// </summary>
    public interface IParameter
    {
        CultureInfo Culture { get; set; }

        CultureInfo ChangeCulture { get; set; }

        void Build();
    }
}
