/*
 * A buildable receipt parameter with a culture and a separate ChangeCulture setting.
 */
using System.Globalization;

namespace SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter
{
    public interface IParameter
    {
        CultureInfo Culture { get; set; }

        CultureInfo ChangeCulture { get; set; }

        void Build();
    }
}
