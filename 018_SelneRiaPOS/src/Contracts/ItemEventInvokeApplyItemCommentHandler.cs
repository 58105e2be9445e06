namespace SelneRia.POS.Contracts
{
    /// <summary>
    ///     The item event invoke apply item comment handler.
    /// </summary>
    public delegate void ItemEventInvokeApplyItemCommentHandler();
}
