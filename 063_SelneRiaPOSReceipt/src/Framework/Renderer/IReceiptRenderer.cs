namespace SelneRia.POS.Receipt.Framework.Renderer
{
    /// <summary>
    /// Print takes no arguments, so everything it prints comes from the renderer's own state.
    /// </summary>
    public interface IReceiptRenderer
    {
        void Print();
    }
}
