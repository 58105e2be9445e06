/*
 * Turns a batch record into receipt values: a batch number, an Open or Closed status, and the
 * opening and closing moments split into date and time strings. OnGetParameterValue applies Map to
 * the batch, then overwrites the status and the four date and time fields, and calls the base hook
 * last. With no batch nothing is assigned, so BatchNumber stays 0 and the strings stay null.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class Batch : ParameterBase
    {
        private IBatch _batch;

        public Batch()
        {
        }

        public Batch(IBatch batch)
        {
            this._batch = batch;
        }

        [ParameterValue]
        public int BatchNumber { get; set; }

        [ParameterValue]
        public string Status { get; set; }

        [ParameterValue]
        public string StartDate { get; set; }

        [ParameterValue]
        public string StartTime { get; set; }

        [ParameterValue]
        public string EndDate { get; set; }

        [ParameterValue]
        public string EndTime { get; set; }

        protected override void OnGetParameterValue()
        {
            if (this._batch != null)
            {
                this.Map(this._batch);
                // Pending transfer, open, open without authorization to park and pending
                // suspension all print as "Open"; any other status prints as "Closed".
                this.Status = (this._batch.Status == Core.Shared.Enumerations.BatchStatus.BatchTransferPending ||
                              this._batch.Status == Core.Shared.Enumerations.BatchStatus.Open ||
                              this._batch.Status == Core.Shared.Enumerations.BatchStatus.OpenNoAuthToPark ||
                              this._batch.Status == Core.Shared.Enumerations.BatchStatus.SuspensionPending)
                                  ? "Open"
                                  : "Closed";
                // A missing opening or closing time prints "n/a"; otherwise the short date and
                // long time forms of the current culture are used, so the text varies with
                // regional settings.
                this.StartDate = !this._batch.OpeningTime.HasValue ? "n/a" : this._batch.OpeningTime.Value.ToShortDateString();
                this.StartTime = !this._batch.OpeningTime.HasValue ? "n/a" : this._batch.OpeningTime.Value.ToLongTimeString();
                this.EndDate = !this._batch.ClosingTime.HasValue ? "n/a" : this._batch.ClosingTime.Value.ToShortDateString();
                this.EndTime = !this._batch.ClosingTime.HasValue ? "n/a" : this._batch.ClosingTime.Value.ToLongTimeString();
            }

            base.OnGetParameterValue();
        }
    }
}
