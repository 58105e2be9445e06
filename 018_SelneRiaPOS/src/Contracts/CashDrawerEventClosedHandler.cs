namespace SelneRia.POS.Contracts
{
    /// <summary>
    /// The cash drawer event closed handler.
    /// </summary>
    /// <param name="cashdrawerNumber">
    /// The cash drawer number.
    /// </param>
    public delegate void CashDrawerEventClosedHandler(int cashdrawerNumber);
}
