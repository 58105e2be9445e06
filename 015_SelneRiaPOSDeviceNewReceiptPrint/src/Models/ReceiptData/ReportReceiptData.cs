/*
 * Builds the template variables for a batch report receipt from one IBatch. OnBuildParameter
 * registers transaction, report and tax, tender, custom session, store and cashier data, in that
 * order. Several steps add alias names by reading back variables registered just before them, so
 * the steps depend on that order. Tax and tender rows come from ReceiptFactory queries keyed by
 * batch number and register ID, and a ZZ report swaps in the register's ZZ batch number for the
 * main batch number.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData
{
    /// <summary>
    /// 班次小票資料模型
    /// Batch Report receipt data model
    /// </summary>
    public class ReportReceiptData : ReceiptDataBase
    {
        /// <summary>
        /// Kept for the tax, tender and report queries made during the lazy build.
        /// </summary>
        private readonly IBatch batch;

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="ReportReceiptData"/> class.
        /// </summary>
        /// <param name="batch">The batch.</param>
        public ReportReceiptData(IBatch batch)
        {
            this.batch = batch;
            this.BatchNumber = batch.BatchNumber;
            // Taken from the current transaction; the report and tender steps test the same value
            // to choose the ZZ batch number.
            this.TransactionType = this.Transaction.Transaction_TransactionType;
        }

        /// <summary>
        /// 批次代號
        /// The batch ID
        /// </summary>
        public int BatchNumber { get; }

        /// <summary>
        /// 組合參數
        /// </summary>
        protected override void OnBuildParameter()
        {
            // The base implementation adds nothing; the steps below fill all variables.
            base.OnBuildParameter();
            this.AddTransactionParameter();
            this.AddReportParameter();
            this.AddTenderParameter();
            this.AddCustomSessionParameter();
            this.AddStoreParameter();
            this.AddCashierParameter();
        }
        

        /// <summary>
        /// 建立交易參數
        /// Add transaction parameter
        /// </summary>
        protected virtual void AddTransactionParameter()
        {
            var model = new ReceiptTransaction();
            model.Build();

            // Registered as "Transaction", so its marked properties appear as
            // Transaction.<property>.
            this.AddParameter("Transaction", model);
        }

        

        /// <summary>
        /// 建立班次報表參數
        /// add parameter
        /// </summary>
        protected virtual void AddReportParameter()
        {
            var taxList = new List<SalesTaxes>();
            var batchNumber = this.batch.BatchNumber.ToString();
            var invoiceBatchNumber = this.batch.BatchNumber.ToString();
            // For a ZZ report only the main batch number is replaced; invoiceBatchNumber keeps the
            // batch's own number.
            if (this.Transaction.Transaction_TransactionType == TransactionType.ZZReport)
            {
                batchNumber = this.Configuration.Register.ZZBatchNumber.ToString();
            }
            var model = ReceiptFactory.GetSalesTaxForReportByBatchNumberAndRegisterID(batchNumber, invoiceBatchNumber, this.batch.RegisterID.ToString());
            // A null result leaves the list empty, so Report.Tax still exists as an empty
            // collection.
            if (model != null)
            {
                taxList.AddRange(model);
            }

            var report = new Report(this.batch);
            report.Build();

            this.AddParameter("Report.Tax", taxList);
            // Reads back the variable registered by the line above and adds it again under the
            // alias ReportTax, so this must follow that call.
            this.AddParameter("ReportTax", InternalVariables["report.tax"]);
            this.AddParameter("Report", report);
            // These aliases read variables produced when Report is expanded, so they must come
            // after the AddParameter call for Report.
            this.AddParameter("ReportBatch", InternalVariables["report.batch"]);
            this.AddParameter("ReportDepartment", InternalVariables["report.department"]);
            this.AddParameter("ReportHour", InternalVariables["report.hour"]);
        }

        /// <summary>
        /// 建立付款參數
        /// Add Tender parameter
        /// </summary>
        protected virtual void AddTenderParameter()
        {
            var batchNumber = this.batch.BatchNumber.ToString();
            var invoiceBatchNumber = this.batch.BatchNumber.ToString();
            // Same batch number choice as in the report step.
            if (this.Transaction.Transaction_TransactionType == TransactionType.ZZReport)
            {
                batchNumber = this.Configuration.Register.ZZBatchNumber.ToString();
            }
            var models = ReceiptFactory.GetTenderModelForReportByBatchNumberAndRegisterID(batchNumber, invoiceBatchNumber, this.batch.RegisterID.ToString()).ToList();

            // Every tender gets a culture here. -2 is mapped to 1031 and
            // then handled by the positive branch, and other negative values use the current
            // culture.
            foreach (var item in models)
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
                    // Any failure, for example an LCID that GetCultureInfo cannot resolve, falls
                    // back to the current culture, so no tender is left without a culture.
                    item.Culture = CultureInfo.CurrentCulture;
                }

            }

            // Each tender's Culture is passed into its nested variables when the list is expanded,
            // so amounts format per tender.
            this.AddParameter("Report.Tender", models);
            // Alias reading back the variable registered by the line above.
            this.AddParameter("Tender", InternalVariables["report.tender"]);
            // Reads a variable named "tender" and registers it under the alias ReportTender.
            this.AddParameter("ReportTender", InternalVariables["tender"]);
        }

        /// <summary>
        /// 新增商店參數
        /// Add store parameter
        /// </summary>
        protected virtual void AddStoreParameter()
        {
            var model = new Store();
            model.Build();

            // Registered under its class name, giving Store.<property> names.
            this.AddParameter(model);
        }

        /// <summary>
        /// 新增收銀員參數
        /// </summary>
        protected virtual void AddCashierParameter()
        {
            // Built from the cashier of the current transaction.
            var model = new Cashier(this.Transaction.Cashier);
            model.Build();

            this.AddParameter("Cashier", model);
        }
    }
}
