namespace SelneRia.POS.Contracts
{
    #region

    using System;

    #endregion

    /// <summary>
    /// The batch event invoke x report viewer dialog handler.
    /// </summary>
    /// <param name="e">
    /// The e.
    /// </param>
    public delegate void BatchEventInvokeXReportViewerDialogHandler(EventArgs e);
}
