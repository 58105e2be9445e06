namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A matrix attribute with its display order.
    /// </summary>
    public class MatrixAttributeDisplayOrderView
    {
    }
}
