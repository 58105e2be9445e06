namespace SelneRia.POS.Receipt.Framework.ReceiptNode
{
    /// <summary>
    /// Each side is nullable, so a side can be left without a value.
    /// </summary>
    public interface IMarginSupported
    {
        double? Top { get; }

        double? Bottom { get; }

        double? Left { get; }

        double? Right { get; }
    }
}
