/*
 * Converts an optional batch record into receipt values: an Open or Closed label, plus opening and
 * closing date and time strings. With a batch, OnGetParameterValue runs the Map helper first, then
 * overwrites the status and the four time fields. Without a batch, every property keeps its type
 * default (0 or null), and only the base step runs.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Receipt.Helpers;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    internal class Batch : ParameterBase
    {
        #region Constructors

        /// <summary>
        /// Stays null with the parameterless constructor, and then no property in this class is
        /// assigned.
        /// </summary>
        private readonly IBatch _batch;

        public Batch()
        {
        }

        public Batch(IBatch batch)
        {
            _batch = batch;
        }

        #endregion Constructors

        #region Batch Properties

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

        #endregion

        protected override void OnGetParameterValue()
        {
            if (_batch != null)
            {
                this.Map(_batch);


                // Starts as "Closed" and changes only for the four statuses tested next. Any other
                // BatchStatus value prints as Closed.
                string status = "Closed";
                if (_batch.Status == BatchStatus.OpenLocked || _batch.Status == BatchStatus.ReOpenedByCashier || _batch.Status == BatchStatus.ReOpenedByStoreManager || _batch.Status == BatchStatus.Open)
                {
                    status = "Open";
                }

                Status = status;
                // A missing time prints "n/a". A present time is formatted with the current
                // culture's short date pattern and long time pattern.
                StartDate =
                    !_batch.OpeningTime.HasValue
                        ? "n/a"
                        : _batch.OpeningTime.Value.ToShortDateString();
                StartTime =
                    !_batch.OpeningTime.HasValue
                        ? "n/a"
                        : _batch.OpeningTime.Value.ToLongTimeString();
                EndDate =
                    !_batch.ClosingTime.HasValue
                        ? "n/a"
                        : _batch.ClosingTime.Value.ToShortDateString();
                EndTime =
                    !_batch.ClosingTime.HasValue
                        ? "n/a"
                        : _batch.ClosingTime.Value.ToLongTimeString();
            }

            // Called whether or not a batch was supplied.
            base.OnGetParameterValue();
        }
    }
}
