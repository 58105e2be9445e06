/*
 * Builds the batch report figures for a receipt. For a Z report where the register's ZZBatchNumber
 * is below the current batch number, every batch from that number up to the current one that
 * belongs to this register is loaded and summed; otherwise only the current batch is loaded. Each
 * loaded batch is also built into a child Batch parameter for the Batch list. Department and
 * hourly breakdowns come from factory queries over the same batch-number range and register, and
 * their totals are summed afterwards.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.DataLayer.Managers;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    /// <summary>
    /// All values are filled in OnGetParameterValue, which reads batchModel without a null check,
    /// so an instance must be created with a batch before its values are read.
    /// </summary>
    internal class Report : ParameterBase
    {
        /// <summary>
        /// The batch the report is run for: its BatchNumber ends the range, and its RegisterID
        /// filters the department and hourly queries.
        /// </summary>
        private readonly IBatch batchModel;

        public Report() {
                    }

        public Report(IBatch batch)
        {
            batchModel = batch;
        }

        [ParameterValue]
        public IList<global::SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Batch> Batch { get; set; }

        [ParameterValue]
        public int RegisterNumber { get; set; }

        [ParameterValue]
        public decimal OpeningTotal { get; set; }

        [ParameterValue]
        public decimal ClosingTotal { get; set; }

        [ParameterValue]
        public decimal Sales { get; set; }

        [ParameterValue]
        public decimal Returns { get; set; }

        [ParameterValue]
        public decimal Tax { get; set; }

        [ParameterValue]
        public decimal Shipping { get; set; }

        [ParameterValue]
        public decimal DebitSurcharge { get; set; }

        [ParameterValue]
        public decimal CashBackSurcharge { get; set; }

        [ParameterValue]
        public decimal LayawayPaid { get; set; }

        [ParameterValue]
        public decimal PaidToAccount { get; set; }

        [ParameterValue]
        public decimal CustomerDepositMade { get; set; }

        [ParameterValue]
        public decimal Vouchers { get; set; }

        [ParameterValue]
        public decimal TotalIn { get; set; }

        [ParameterValue]
        public decimal PaidOut { get; set; }

        [ParameterValue]
        public decimal Dropped { get; set; }

        [ParameterValue]
        public decimal LayawayClosed { get; set; }

        [ParameterValue]
        public decimal PaidOnAccount { get; set; }

        [ParameterValue]
        public decimal CustomerDepositRedeemed { get; set; }

        [ParameterValue]
        public decimal TenderRoundingError { get; set; }

        [ParameterValue]
        public decimal TotalOut { get; set; }

        [ParameterValue]
        public decimal OverShort { get; set; }

        [ParameterValue]
        public decimal TotalTendered { get; set; }

        [ParameterValue]
        public decimal TotalChange { get; set; }

        [ParameterValue]
        public decimal Discounts { get; set; }

        [ParameterValue]
        public decimal Commission { get; set; }

        [ParameterValue]
        public int CustomerCount { get; set; }

        [ParameterValue]
        public int NoSalesCount { get; set; }

        [ParameterValue]
        public int AbortedTransCount { get; set; }

        [ParameterValue]
        public decimal CostOfGoods { get; set; }

        /// <summary>
        /// Gets or sets the department total sales.
        /// </summary>
        /// <value>
        /// The department total sales.
        /// </value>
        [ParameterValue]
        public decimal DepartmentTotalSales { get; set; }

        /// <summary>
        /// Gets or sets the department total percentage.
        /// </summary>
        /// <value>
        /// The department total percentage.
        /// </value>
        [ParameterValue]
        public string DepartmentTotalPercentage { get; set; }

        /// <summary>
        /// Gets or sets the Hourly total sales.
        /// </summary>
        /// <value>
        /// The Hourly total sales.
        /// </value>
        [ParameterValue]
        public decimal HourlyTotalSales { get; set; }

        /// <summary>
        /// Gets or sets the Hourly total TransactionCount.
        /// </summary>
        /// <value>
        /// The Hourly total TransactionCount.
        /// </value>
        [ParameterValue]
        public double HourlyTotalTransactionCount { get; set; }

        /// <summary>
        /// Gets or sets the Department Sales.
        /// </summary>
        /// <value>
        /// The Department Sales.
        /// </value>
        [ParameterValue]
        public List<DepartmentSales> Department { get; set; }

        /// <summary>
        /// Gets or sets the Hourly Sales.
        /// </summary>
        /// <value>
        ///  Hourly Sales.
        /// </value>
        [ParameterValue]
        public List<ReportHour> Hour { get; set; }

        [ParameterValue]
        private List<SalesTaxes> Taxes { get; set; }

        protected override void OnGetParameterValue()
        {
            // Collects one built Batch parameter per loaded batch. It is assigned to Batch even
            // when empty, so Batch is not null after this method runs.
            List<global::SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Batch> listBatch = new List<global::SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Batch>();

            // Runs the base class step first, before this class fills in its own values.
            base.OnGetParameterValue();

            // Both range ends start at the current batch number, so a report that is not a Z
            // report covers only that one batch.
            string fromBatchNumber = batchModel.BatchNumber.ToString();
            string toBatchNumber = batchModel.BatchNumber.ToString();

            // A Z report starts its range at the register's ZZBatchNumber. For example,
            // ZZBatchNumber 5 with current batch 8 gives the range "5" to "8".
            if (ReceiptPrinterManager.Instance.TransactionType == TransactionType.ZReport)
            {
                fromBatchNumber = Configuration.Register.ZZBatchNumber.ToString();
            }

            // These stay zero when no batch is found, so TotalIn, TotalOut and OverShort then come
            // out as zero.
            decimal totalIn = 0;
            decimal totalOut = 0;
            List<IBatch> batches = new List<IBatch>();

            // The multi-batch path needs both a Z report and a ZZBatchNumber below the current
            // number. When the two numbers are equal, the single-batch path handles the same one
            // batch.
            if (Configuration.Register.ZZBatchNumber < batchModel.BatchNumber && ReceiptPrinterManager.Instance.TransactionType == TransactionType.ZReport)
            {
                // The range is inclusive at both ends: 5 to 8 looks up four batch numbers, and a
                // number with no batch is skipped.
                for (int batchNo = Configuration.Register.ZZBatchNumber; batchNo <= batchModel.BatchNumber; batchNo++)
                {
                    ReceiptFactory _receiptFactory = new ReceiptFactory();
                    var batchDetails = _receiptFactory.Batch_GetByBatchNumber(batchNo);

                    // A batch whose RegisterID differs from this register is left out of both
                    // lists.
                    if (batchDetails != null && batchDetails.RegisterID == Configuration.Register.ID)
                    {
                        Batch batch = new Batch(batchDetails);
                        batch.Build();

                        listBatch.Add(batch);

                        batches.Add(batchDetails);
                    }
                }
            }
            else
            {
                ReceiptFactory _receiptFactory = new ReceiptFactory();
                // The single-batch path has no register check and adds the batch only if the
                // lookup returns one.
                var batchDetails = _receiptFactory.Batch_GetByBatchNumber(batchModel.BatchNumber);

                if (batchDetails != null)
                {
                    Batch batch = new Batch(batchDetails);
                    batch.Build();

                    listBatch.Add(batch);

                    batches.Add(batchDetails);
                }
            }

            // With no batches, the summed properties keep their current values instead of being
            // reset.
            if (batches.Any())
            {
                OpeningTotal = batches.Sum(a => a.OpeningTotal);
                Sales = batches.Sum(a => a.Sales);
                Returns = batches.Sum(a => a.Returns);
                Tax = batches.Sum(a => a.Tax);
                Shipping = batches.Sum(a => a.Shipping);
                DebitSurcharge = batches.Sum(a => a.DebitSurcharge);
                CashBackSurcharge = batches.Sum(a => a.CashBackSurcharge);

                LayawayPaid = batches.Sum(a => a.LayawayPaid);
                PaidToAccount = batches.Sum(a => a.PaidToAccount);
                CustomerDepositMade = batches.Sum(a => a.CustomerDepositMade);
                Vouchers = batches.Sum(a => a.Vouchers);

                PaidOut = batches.Sum(a => a.PaidOut);
                Dropped = batches.Sum(a => a.Dropped);
                LayawayClosed = batches.Sum(a => a.LayawayClosed);
                PaidOnAccount = batches.Sum(a => a.PaidOnAccount);
                CustomerDepositRedeemed = batches.Sum(a => a.CustomerDepositRedeemed);

                ClosingTotal = batches.Sum(a => a.ClosingTotal);
                TenderRoundingError = batches.Sum(a => a.TenderRoundingError);

                // Money in is the opening total plus every incoming amount. For example, opening
                // 100, sales 500, tax 40 and all others 0 give 640.
                totalIn = OpeningTotal + Sales + Returns + Tax + Shipping + DebitSurcharge + CashBackSurcharge + LayawayPaid + PaidToAccount + CustomerDepositMade + Vouchers;
                // Money out is the outgoing amounts plus the closing total. For example, paid out
                // 20 and closing 615 give 635, so OverShort becomes 635 - 640 = -5.
                totalOut = PaidOut + Dropped + LayawayClosed + PaidOnAccount + CustomerDepositRedeemed + ClosingTotal + TenderRoundingError;

                TotalTendered = batches.Sum(a => a.TotalTendered);
                TotalChange = batches.Sum(a => a.TotalChange);
                Discounts = batches.Sum(a => a.Discounts);
                CostOfGoods = batches.Sum(a => a.CostOfGoods);
                Commission = batches.Sum(a => a.Commission);

                CustomerCount = batches.Sum(a => a.CustomerCount);
                NoSalesCount = batches.Sum(a => a.NoSalesCount);
                AbortedTransCount = batches.Sum(a => a.AbortedTransCount);

                TotalOut = batches.Sum(a => a.ClosingTotal);
            }

            Batch = listBatch;
            RegisterNumber = ReceiptPrinterManager.Instance.RegisterNumber;
            TotalIn = totalIn;
            TotalOut = totalOut;
            // This is positive when more is counted out than came in, and negative when the drawer
            // is short.
            OverShort = totalOut - totalIn;

            // The range ends are passed as strings, and the register comes from the report's
            // batch, not from Configuration.Register.
            Department = ReceiptFactory.GetDepartmentModelForReportByBatchNumberAndRegisterID(fromBatchNumber, toBatchNumber, batchModel.RegisterID.ToString()).ToList();

            Hour = ReceiptFactory.GetReportHourModelForReportByBatchNumberAndRegisterID(fromBatchNumber, toBatchNumber, batchModel.RegisterID.ToString()).ToList();

            DepartmentTotalSales = Department.Sum(a => a.Sales);
            // The summed percentages are divided by 100 because the P0 format multiplies by 100
            // again. A sum of 100 prints as 100% in the current culture's style, rounded to no
            // decimals.
            DepartmentTotalPercentage = string.Format("{0:P0}", Department.Sum(a => a.Percentage) / 100);

            HourlyTotalSales = Hour.Sum(a => a.Sales);
            // The integer transaction counts are summed into a double.
            HourlyTotalTransactionCount = Hour.Sum(a => a.TransactionCount);
        }
    }
}
