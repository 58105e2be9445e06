namespace SelneRia.POS.Models.Transaction
{
    using SelneRia.POS.Core.GlobalModels;

    /// <summary>
    /// Summary description for SerialModel.
    /// </summary>
    public class SerialModel : SelneRia.POS.Core.GlobalModels.Serial
    {
    }
}
