namespace SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables
{
    /// <summary>
    /// A set of receipt variables, looked up by name.
    /// </summary>
    public interface IVariables
    {
    }
}
