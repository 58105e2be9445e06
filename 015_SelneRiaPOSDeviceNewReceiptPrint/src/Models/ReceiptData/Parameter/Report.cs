/*
 * Builds the register report for one batch, or for a ZZ report that spans several batches.
 * OnGetParameterValue picks the batches and wraps each in a built Batch parameter for the Batch
 * list. It sums the raw IBatch figures into the report totals and derives TotalIn, TotalOut and
 * OverShort from those sums. It then fetches department and hourly breakdowns from ReceiptFactory
 * for the same batch number range. The values are only filled once OnGetParameterValue has run.
 */
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class Report : ParameterBase
    {
        /// <summary>
        /// The batch the report is built for. OnGetParameterValue reads its BatchNumber and
        /// RegisterID, so only an instance made with the IBatch constructor can produce values.
        /// </summary>
        private readonly IBatch batchModel;

        public Report() { }

        public Report(IBatch batch)
        {
            batchModel = batch;
        }

        [ParameterValue]
        public IList<Batch> Batch { get; set; }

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
        /// These totals are taken over the Department and Hour lists at the end of
        /// OnGetParameterValue.
        /// </summary>
        [ParameterValue]
        public decimal DepartmentTotalSales { get; set; }

        [ParameterValue]
        public string DepartmentTotalPercentage { get; set; }

        [ParameterValue]
        public decimal HourlyTotalSales { get; set; }

        [ParameterValue]
        public double HourlyTotalTransactionCount { get; set; }

        [ParameterValue]
        public List<DepartmentSales> Department { get; set; }

        [ParameterValue]
        public List<ReportHour> Hour { get; set; }

        [ParameterValue]
        private List<SalesTaxes> Taxes { get; set; }

        protected override void OnGetParameterValue()
        {
            // Collects the built Batch parameters for printing, while batchesUsed below keeps the
            // raw IBatch records that the totals are summed from.
            List<Batch> list = new List<Batch>();

            base.OnGetParameterValue();

            // Both ends of the range start as the current batch, so a normal report covers exactly
            // one batch number.
            string batchNumberFrom = batchModel.BatchNumber.ToString();
            string batchNumberTo = batchModel.BatchNumber.ToString();

            // A ZZ report moves the start of the range back to the register's ZZ batch number,
            // which drives the department and hourly queries below.
            if (Transaction.Transaction_TransactionType == Core.Shared.Enumerations.TransactionType.ZZReport)
            {
                batchNumberFrom = Configuration.Register.ZZBatchNumber.ToString();
            }

            decimal totalIn = 0;
            decimal totalOut = 0;


            List<IBatch> batchesUsed = new List<IBatch>();
            // Several batches are read only when the stored ZZ batch number is below the current
            // one. For example, ZZ 40 with current 43 queries the register's batches from 40 to
            // 43. ZZ 43 with current 43, or any non-ZZ report, takes the single-batch path.
            if (Configuration.Register.ZZBatchNumber < batchModel.BatchNumber && Transaction.Transaction_TransactionType == Core.Shared.Enumerations.TransactionType.ZZReport)
            {
                foreach (var m in Transaction.Batch_GetForZZReport(Configuration.Register.ID, Configuration.Register.ZZBatchNumber, batchModel.BatchNumber))
                {
                    Batch model = new Batch(m);
                    model.Build();

                    list.Add(model);
                    batchesUsed.Add(m);
                }
            }
            else
            {
                // A batch is used only if it is found and belongs to the configured register;
                // otherwise list and batchesUsed stay empty.
                IBatch tmpBatchModel = Transaction.Batch_GetByBatchNumber(batchModel.BatchNumber);
                if (tmpBatchModel != null && tmpBatchModel.RegisterID == Configuration.Register.ID)
                {
                    Batch model = new Batch(tmpBatchModel);
                    model.Build();

                    list.Add(model);
                    batchesUsed.Add(tmpBatchModel);
                }
            }


            // With no batches, the summed properties keep their current values and totalIn and
            // totalOut stay 0, so TotalIn, TotalOut and OverShort come out as 0.
            if (batchesUsed.Any() == true)
            {
                OpeningTotal = batchesUsed.Sum(a => a.OpeningTotal);
                Sales = batchesUsed.Sum(a => a.Sales);
                Returns = batchesUsed.Sum(a => a.Returns);
                Tax = batchesUsed.Sum(a => a.Tax);
                Shipping = batchesUsed.Sum(a => a.Shipping);
                DebitSurcharge = batchesUsed.Sum(a => a.DebitSurcharge);
                CashBackSurcharge = batchesUsed.Sum(a => a.CashBackSurcharge);
                LayawayPaid = batchesUsed.Sum(a => a.LayawayPaid);
                PaidToAccount = batchesUsed.Sum(a => a.PaidToAccount);
                CustomerDepositMade = batchesUsed.Sum(a => a.CustomerDepositMade);
                Vouchers = batchesUsed.Sum(a => a.Vouchers);
                PaidOut = batchesUsed.Sum(a => a.PaidOut);

                Dropped = batchesUsed.Sum(a => a.Dropped);

                LayawayClosed = batchesUsed.Sum(a => a.LayawayClosed);

                PaidOnAccount = batchesUsed.Sum(a => a.PaidOnAccount);

                CustomerDepositRedeemed = batchesUsed.Sum(a => a.CustomerDepositRedeemed);

                ClosingTotal = batchesUsed.Sum(a => a.ClosingTotal);

                TenderRoundingError = batchesUsed.Sum(a => a.TenderRoundingError);

                // Money coming into the drawer: OpeningTotal 100, Sales 500 and Tax 40, with the
                // rest 0, give 640.
                totalIn = OpeningTotal + Sales + Returns + Tax + Shipping + DebitSurcharge + CashBackSurcharge
                          + LayawayPaid + PaidToAccount + CustomerDepositMade + Vouchers;

                // Money accounted for as leaving, the closing count included: PaidOut 20, Dropped
                // 300 and ClosingTotal 320 give 640.
                totalOut = PaidOut + Dropped + LayawayClosed + PaidOnAccount + CustomerDepositRedeemed + ClosingTotal + TenderRoundingError;

                TotalTendered = batchesUsed.Sum(a => a.TotalTendered);

                TotalChange = batchesUsed.Sum(a => a.TotalChange);

                Discounts = batchesUsed.Sum(a => a.Discounts);

                CostOfGoods = batchesUsed.Sum(a => a.CostOfGoods);

                Commission = batchesUsed.Sum(a => a.Commission);

                CustomerCount = batchesUsed.Sum(a => a.CustomerCount);

                NoSalesCount = batchesUsed.Sum(a => a.NoSalesCount);

                AbortedTransCount = batchesUsed.Sum(a => a.AbortedTransCount);

                TotalOut = batchesUsed.Sum(a => a.ClosingTotal);
            }

            Batch = list;

            // RegisterNumber comes from the transaction's configuration, not from the batch.
            RegisterNumber = Transaction.Configuration.Register.Number;
            TotalIn = totalIn;
            TotalOut = totalOut;
            // Positive when more is accounted out than came in; in the example above, 640 minus
            // 640 gives 0.
            OverShort = totalOut - totalIn;

            // Department and hour rows are queried with the from and to batch numbers as strings
            // and the batch's own RegisterID. The department rows are then sorted by name.
            Department = ReceiptFactory
                .GetDepartmentModelForReportByBatchNumberAndRegisterID(batchNumberFrom, batchNumberTo,
                    batchModel.RegisterID.ToString()).OrderBy(x => x.Name).ToList();

            Hour = ReceiptFactory.GetReportHourModelForReportByBatchNumberAndRegisterID(batchNumberFrom, batchNumberTo,
                batchModel.RegisterID.ToString()).ToList() as List<ReportHour>;

            DepartmentTotalSales = Department.Sum(a => a.Sales);
            // Percentages are summed as whole numbers, scaled to a fraction and formatted with no
            // decimals. Shares of 60.4 and 39.6 sum to 100, become 1 and format as 100 percent in
            // the current culture.
            DepartmentTotalPercentage = string.Format("{0:P0}", Department.Sum(a => a.Percentage) / 100);

            HourlyTotalSales = Hour.Sum(a => a.Sales);
            HourlyTotalTransactionCount = Hour.Sum(a => a.TransactionCount);
        }
    }
}
