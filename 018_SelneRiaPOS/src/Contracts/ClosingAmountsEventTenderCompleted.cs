namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The closing amounts event tender completed.
    /// </summary>
    public delegate void ClosingAmountsEventTenderCompleted();
}
