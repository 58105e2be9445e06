/*
 * X report dialog contract: InitXReport takes the batch number, ShowDialog shows it, and
 * DialogResult holds the outcome; ShowDialog returns nothing, so callers read DialogResult
 * afterwards.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    using MetaData;
    using SelneRia.POS.Core.Shared.BaseClasses;


    [InterfaceMetadata("IXReportView", "IXReportView", "7f129d12-0985-44d9-a0a4-d8e8e5cb0986", true, false, "View")]
    public interface IXReportView : IRHControl
    {
        #region Public Properties

        bool DialogResult { get; set; }
        #endregion

        #region Control Methods

        void InitXReport(int currentBatchNumber);

        void ShowDialog();
        #endregion
    }
}
