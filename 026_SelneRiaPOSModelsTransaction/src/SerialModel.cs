namespace SelneRia.POS.Models.Transaction
{

    /// <summary>
    /// Summary description for SerialModel.
    /// </summary>
    public class SerialModel : SelneRia.POS.Core.GlobalModels.Serial
    {
    }
}
