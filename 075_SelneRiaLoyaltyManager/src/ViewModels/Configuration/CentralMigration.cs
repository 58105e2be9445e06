/*
 * Collects loyalty program records and per-customer points records from the central transaction
 * model and passes them back to it as download jobs in chunks of 100, with the work running on a
 * progress dialog's background worker. Run opens the dialog and hands it OnRun. OnRun first sends
 * every program model under one rule file, then builds one set of jobs per account number under
 * another. BuildJobs does the chunking for both.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Common.Transactions;
using MELDADEX.Communication.Core.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using SelneRia.Loyalty.Resources;
using SelneRia.Loyalty.Common.UI.Controls;
using System.ComponentModel;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
    public class CentralMigration
    {
        #region Singleton section

        /// <summary>
        /// Chunk size used by BuildJobs: 250 models become jobs of 100, 100 and 50.
        /// </summary>
        private const int JobEntriesCount = 100;
        private static CentralMigration instance;

        public static CentralMigration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CentralMigration();
                }

                return instance;
            }
        }

        #endregion

        #region Member vars

        private CentralLoyaltyTransactionModel loyaltyTransactionModel;

        /// <summary>
        /// OnRun reads these tables in this order, so their models reach the program jobs in the
        /// same order.
        /// </summary>
        private readonly List<Type> programTables = new List<Type>
        {
            typeof (IncentiveGroupModel),       
            typeof (IncentiveGroupEntryModel),
            typeof (CustomerGroupModel),
            typeof (CustomerGroupEntryModel),
            typeof (CollectionScheduleModel),
            typeof (CollectionScheduleEntryModel),
            typeof (RedemptionScheduleModel),
            typeof (RedemptionScheduleEntryModel),
            typeof (AcceleratorModel),
            typeof (AcceleratorEntryModel),
            typeof (LoyaltyModel),
            typeof (LoyaltyEntryModel),
        };

        private readonly List<Type> pointTables = new List<Type>
        {
            typeof (PointsHistoryModel),
            typeof (PointsHistoryEntryModel),
            typeof (PointsTotalModel), 
            typeof (LoyaltyBatchModel),    
            typeof (LoyaltyReportModel),
        };

        #endregion
       
        #region Properties

        public CentralLoyaltyTransactionModel LoyaltyTransactionModel
        {
            get
            {
                // Resolved on first access and then cached. Because of the "as" cast, a registered
                // service of another type leaves the field null, and the lookup is tried again on
                // the next access.
                if (loyaltyTransactionModel == null)
                {
                    if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
                    {
                        loyaltyTransactionModel = ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as CentralLoyaltyTransactionModel;
                    }
                    else
                    {
                        throw new Exception("The LoyaltyTransactionModel have not registered yet.");
                    }
                }

                return loyaltyTransactionModel;
            }
        }

        #endregion

        #region Methods

        public void Run()
        {
            var progressDialog = new ProgressDialog { Header = Strings.Manager_DownloadCentralData };
            // The dialog supplies the worker that OnRun uses for progress reports and
            // cancellation.
            progressDialog.OnDoWork = OnRun;
            progressDialog.StartWorker();
        }

        private void OnRun(BackgroundWorker worker)
        {
            worker.ReportProgress(-1, "Preparing to upload Loyalty Programs");

            // Make sure that the lists are loaded
            LoyaltyTransactionModel.GetItems<ItemModel>();

            var programs = new List<IModel>();
            var points = new List<IModel>();

            foreach (var table in programTables)
            {
                var factory = ModelHelper.GetFactory(table);
                var programModels = LoyaltyTransactionModel.GetAllModels(table);
                programs.AddRange(programModels);
            }

            worker.ReportProgress(-1, "Upload Loyalty Programs");
            // All tables share one list, so a chunk can hold models of more than one table.
            BuildJobs("CentralLoyaltyManager.xml", JobOperation.Download, programs);

            var customers = LoyaltyTransactionModel.GetAllAccountNumbers();
            double progress = 0;
            // Each customer advances progress by an equal share. With 8 customers the share is
            // 12.5, reported as 12, 25, 37 and so on. With no customers the loop never runs.
            double dividend = 100f / customers.Count;

            var pointHistoryEntryFactory = ModelHelper.GetFactory<PointsHistoryEntryModel>();

            foreach (var customer in customers)
            {
                // Cancellation is checked once per customer. Jobs already built for earlier
                // customers remain.
                if (worker.CancellationPending)
                {
                    return;
                }

                progress += dividend;
                worker.ReportProgress((int)progress, string.Format("Upload points for customer \"{0}\"", customer));

                // The list is reused, so clearing it keeps each customer's jobs limited to that
                // customer's records.
                points.Clear();

                points.AddRange(LoyaltyTransactionModel.GetItems<LoyaltyBatchModel>(o => o.AccountNumber == customer));
                points.AddRange(LoyaltyTransactionModel.GetItems<PointsTotalModel>(o => o.AccountNumber == customer));
                
                foreach (var pointHistory in LoyaltyTransactionModel.GetItems<PointsHistoryModel>(o => o.AccountNumber == customer))
                {
                    points.Add(pointHistory);
                    // Each history record is followed directly by its entries, taken from the
                    // factory's models whose PointsHistoryID matches.
                    points.AddRange(pointHistoryEntryFactory.Models.Where(o => o.PointsHistoryID == pointHistory.ID));
                }

                BuildJobs("CentralLoyaltyTransaction.xml", JobOperation.Download, points);
            }
        }

        private void BuildJobs(string ruleFile, JobOperation jobOperation, List<IModel> models)
        {
            // An empty list builds no job.
            if (models.Any())
            {
                var items = new List<IModel>();

                // Integer division gives the number of full chunks. For 250 models that is 2,
                // starting at indexes 0 and 100.
                int records = models.Count / JobEntriesCount;
                for (int i = 0; i < records; i++)
                {
                    items = models.GetRange(i * JobEntriesCount, JobEntriesCount);
                    LoyaltyTransactionModel.BuildJob(ruleFile, jobOperation, items, true);
                }

                // The leftover models come from the end of the list. For 250 models, 50 are taken
                // starting at index 200.
                var mod = models.Count % JobEntriesCount;
                if (mod > 0)
                {
                    items = models.GetRange(models.Count - mod, mod).Cast<IModel>().ToList();
                    LoyaltyTransactionModel.BuildJob(ruleFile, jobOperation, items, true);
                }
            }
        }

        #endregion

    }
}
