/*
 * Migrates a Hero Point 3.x program into the loyalty data through one shared transaction model,
 * reached via the lazily created Instance. Run first checks that the legacy points history table
 * exists, then inserts a new loyalty master record. With validation deferred, it imports
 * collection schedules from an XML file the user picks, then redemption, point history and
 * coupons, and finally commits. Cancelling a file dialog ends the run before anything is
 * committed.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.BusinessLogic.Models;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Helpers;
using Microsoft.Win32;
using SelneRia.Loyalty.Common.Models;

namespace SelneRia.Loyalty.Manager.ViewModels.Configuration
{
    /// <summary>
    /// Migrates a Hero Point 3.x program into the current loyalty data.
    /// </summary>
    public partial class HeroPointMigration
    {
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static HeroPointMigration instance;
        private LoyaltyTransactionModel loyaltyTransactionModel;

        public static HeroPointMigration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new HeroPointMigration();
                }

                return instance;
            }
        }

        public LoyaltyTransactionModel LoyaltyTransactionModel
        {
            get
            {
                // Resolved from the service provider once and then cached, so the model must be
                // registered before this property is first read.
                if (this.loyaltyTransactionModel == null)
                {
                    if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
                    {
                        this.loyaltyTransactionModel = ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel;
                    }
                    else
                    {
                        throw new Exception("The LoyaltyTransactionModel have not registered yet.");
                    }
                }

                return this.loyaltyTransactionModel;
            }
        }

        public void Run()
        {
            // Fails before any record is inserted if the legacy table is absent.
            if (!CheckTables())
                throw new InvalidOperationException(Strings.CannotFindDataTablesOfHeroPoint3X);

            // The master record is inserted before any import step; its ID ties the imported items
            // to this program.
            var loyaltMasterSetting = LoyaltyTransactionModel.GetNewItemAndInsert<LoyaltyModel>();
            var loyaltyProgram = new LoyaltyHelperModel() { LoyaltyID = loyaltMasterSetting.ID };

            try
            {
                using (this.LoyaltyTransactionModel.DeferValidation())
                {
                    // Short-circuits: if the collection import returns false, ImportRedemption is
                    // not called, and any early return skips CommitData.
                    if (!this.ImportCollection(loyaltyProgram) || !this.ImportRedemption(loyaltyProgram))
                        return;
                    this.ImportPointHistory(loyaltyProgram);
                    this.ImportCoupons();
                    this.CommitData();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace the commit step.
        /// </summary>
        protected virtual void CommitData()
        {
            this.LoyaltyTransactionModel.CommitData();
        }

        private bool CheckTables()
        {
            var tableNames = new[] { "RH24_PointsHistory" };

            var sqlConn = new SqlConnection(ModelHelper.ConnectionString);

            // Stops at the first missing table; any result other than true counts as missing.
            foreach (var tableName in tableNames)
            {
                if (DbHelper.CheckIfTableExist(sqlConn, tableName) != true)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Import the Hero Point Collection Schedule from an exported xml file
        /// </summary>
        private bool ImportCollection(LoyaltyHelperModel loyaltyProgram)
        {
            var dialog = new OpenFileDialog()
            {
                Title = "Open Hero Point Collection Schedule Exported File",
                Filter = "XML file (*.xml) |*.xml",
                FileName = "HeroPointsCollectionSchedule.xml"
            };

            // A null or false result from a cancelled or closed dialog stops the migration.
            if (dialog.ShowDialog() != true)
                return false;

            // The XML is read into a dynamic tree, and each PointCollectionSchedule element fills
            // loyaltyProgram.
            dynamic collections = XmlToExpandoHelper.Parse(dialog.FileName);

            foreach (var collection in collections.PointCollectionSchedule)
            {
                this.ParsePointCollectionSchedule(loyaltyProgram, collection);
            }

            loyaltyProgram.Loyalty.Name = "Legacy Hero Points";
            loyaltyProgram.Loyalty.Description = MigratedDescription;

            // Names count from 1, so index 0 becomes "Legacy Collection Schedule 1 for Hero
            // Points".
            for (int i = 0; i < loyaltyProgram.CollectionSchedules.Count; i++)
            {
                loyaltyProgram.CollectionSchedules[i].Name = $"Legacy Collection Schedule {(i + 1)} for Hero Points";
                loyaltyProgram.CollectionSchedules[i].Description = MigratedDescription;
            }

            return true;
        }
    }
}
