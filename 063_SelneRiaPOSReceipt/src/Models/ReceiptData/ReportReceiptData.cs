/*
 * Builds the receipt data for a batch report. On the first read of its variables it registers, in
 * order, the current transaction, the report with its sales taxes, the tender totals, the store
 * and the cashier. Taxes, tenders and the cashier are fetched through ReceiptFactory. The
 * transaction type comes from the ReceiptPrinterManager instance, not from the batch. Several
 * entries are then registered again under alias names read back from the variables just added, so
 * each alias must follow the AddParameter call that creates its source.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptData
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Receipt.Framework;
    using SelneRia.POS.Receipt.Models.ReceiptData.Parameter;

    internal class ReportReceiptData : ReceiptDataBase
    {
        #region Constants and Fields

        public readonly IBatch batch;

        #endregion

        #region Constructors and Destructors

        public ReportReceiptData(IBatch batch)
        {
            this.batch = batch;
            this.TransactionType = ReceiptPrinterManager.Instance.TransactionType;
        }

        #endregion

        protected override void OnBuildParameter()
        {
            base.OnBuildParameter();
            this.AddTransactionParameter();
            this.AddReportParameter();
            this.AddTenderParameter();
            this.AddStoreParameter();
            this.AddCashierParameter();
        }

        protected virtual void AddTransactionParameter()
        {
            var transaction = new ReceiptTransaction();
            transaction.Build();
            this.AddParameter("Transaction", transaction);
        }

        protected virtual void AddReportParameter()
        {
            var salesTaxesList = new List<SalesTaxes>();
            var batchNum = batch.BatchNumber.ToString();
            var regNumber = batch.BatchNumber.ToString();

            // For shift management, the batch number comes from the register's ZZBatchNumber
            // instead of from the batch.
            if (ReceiptPrinterManager.Instance.TransactionType == TransactionType.ShiftManagement)
            {
                batchNum = Configuration.Register.ZZBatchNumber.ToString();
            }

            // A null result leaves the list empty, so Report.Tax is still registered, as an empty
            // collection.
            var salestax = ReceiptFactory.GetSalesTaxForReportByBatchNumberAndRegisterID(batchNum, regNumber, batch.RegisterID.ToString());
            if (salestax != null)
            {
                salesTaxesList.AddRange(salestax);
            }

            var rpt = new Report(batch);
            rpt.Build();

            this.AddParameter("Report.Tax", salesTaxesList);
            // These aliases read entries created by the AddParameter calls just above them.
            // Because Report.Tax is registered as a list, it becomes a CollectionVariable.
            this.AddParameter("ReportTax", this.InternalVariables["report.tax"]);

            this.AddParameter("Report", rpt);
            this.AddParameter("ReportBatch", this.InternalVariables["report.batch"]);
            this.AddParameter("ReportDepartment", this.InternalVariables["report.department"]);
            this.AddParameter("ReportHour", this.InternalVariables["report.hour"]);
        }

        protected virtual void AddTenderParameter()
        {
            var batchNum = batch.BatchNumber.ToString();
            var regNumber = batch.BatchNumber.ToString();

            if (ReceiptPrinterManager.Instance.TransactionType == TransactionType.ShiftManagement)
            {
                batchNum = Configuration.Register.ZZBatchNumber.ToString();
            }

            var tenderOut = ReceiptFactory.GetTenderModelForReportByBatchNumberAndRegisterID(batchNum, regNumber, batch.RegisterID.ToString()).ToList();

            // Only tenders with a negative LocaleID get a culture here. A LocaleID of -2 becomes
            // LCID 1031. Any other negative value, and any failed culture lookup, falls back to
            // CultureInfo.CurrentCulture. Tenders with a non-negative LocaleID are left untouched.
            foreach (var item in tenderOut.Where(a => a.LocaleID < 0).ToList())
            {
                try
                {
                    if (item.LocaleID == -2)
                    {
                        item.LocaleID = 1031;
                    }

                    if (item.LocaleID > 0)
                    {
                        item.Culture = CultureInfo.GetCultureInfo(item.LocaleID);
                    }
                    else
                    {
                        item.Culture = CultureInfo.CurrentCulture;
                    }
                }
                catch (Exception)
                {
                    item.Culture = CultureInfo.CurrentCulture;
                }
            }

            this.AddParameter("Report.Tender", tenderOut);
            // ReportTender reads the Tender entry registered on the line before it, so these two
            // lines must stay in this order.
            this.AddParameter("Tender", this.InternalVariables["report.tender"]);
            this.AddParameter("ReportTender", this.InternalVariables["tender"]);
        }

        protected virtual void AddStoreParameter()
        {
            var store = new Store();
            store.Build();
            // This call goes through the IParameter overload, so the store's variables are named
            // after its type.
            this.AddParameter(store);
        }

        protected virtual void AddCashierParameter()
        {
            // The cashier is looked up by the manager's current CashierID.
            var cashier = new Cashier(ReceiptFactory.GetCashierByID(ReceiptPrinterManager.Instance.CashierID));
            cashier.Build();
            this.AddParameter("Cashier", cashier);
        }
    }
}
