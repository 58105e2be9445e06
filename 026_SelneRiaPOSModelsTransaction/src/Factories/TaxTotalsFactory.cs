/*
 * Reads and saves per-batch tax totals, kept as one row per batch, tax and day. Saving merges each
 * incoming total into today's existing row for the same batch and tax ID, or queues it for insert
 * when there is none. It then writes all inserts and all updates in two bulk calls. GetFullByID
 * attaches the matching sales tax when the base Transaction is set.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>A tax totals factory.</summary>
    /// <seealso cref="FactoryBase{T,O}"/>
    /// <seealso cref="ITaxTotalsFactory"/>
    internal class TaxTotalsFactory : FactoryBase<ITaxTotals, TaxTotalsModel>, ITaxTotalsFactory
    {
        const string SQL_SELECT_MULTIPLE_BY_BatchNumber = "SELECT * FROM [TaxTotals] "
                                                        + " WHERE [BatchNumber]=@BatchNumber";

        static ITaxTotalsFactory instance;

        /// <summary>
        /// Matches only rows whose Date falls on the database server's current day, so a total
        /// saved after midnight starts a new row instead of adding to the previous day's row.
        /// </summary>
        const string SQL_SELECT_SINGLE_BY_BATCHNUMBER_AND_TAXID = "SELECT TOP(1) * FROM [TaxTotals] WHERE [BatchNumber]=@BatchNumber AND [TaxID]=@TaxID AND CAST([Date] as date) = CAST(getdate() as date)";

        TaxTotalsFactory() : base()
        {

        }

        #region ITaxTotalsFactory Members

        public static ITaxTotalsFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TaxTotalsFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "TaxTotals"; }
        }

        public IEnumerable<ITaxTotals> GetCollectionByBatchNumber(int batchNumber)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_BY_BatchNumber);
            command.Parameters.AddWithValue("@BatchNumber", batchNumber);

            return OnExecuteQuery(command, true);
        }

        public ITaxTotals GetFullByID(int id)
        {
            var model = GetByID(id);
            // FinalizeModel checks for null itself, so an unknown id returns null without error.
            FinalizeModel(model);
            return model;
        }

        #endregion

        protected override void FinalizeModel(ITaxTotals model)
        {
            if (model != null && Transaction != null)
            {
                model.SalesTax = Transaction.SalesTax_GetByID(model.TaxID);
            }
        }

        protected override bool OnSave(IEnumerable<ITaxTotals> models)
        {
            var inserted = new List<TaxTotalsModel>();
            var updated = new List<TaxTotalsModel>();
            foreach (TaxTotalsModel model in models)
            {
                // Every lookup runs before any write, so two incoming models with the same new
                // batch and tax ID are both queued for insert.
                var original = GetByBatchNumberAndTaxID(model.BatchNumber, model.TaxID);
                if (original == null)
                {
                    inserted.Add(model);
                    continue;
                }
                // The incoming amount is added onto the stored total: a stored 12.50 plus an
                // incoming 3.00 is saved as 15.50.
                original.Total += model.Total;
                updated.Add(original as TaxTotalsModel);
            }

            // The && short-circuits: if the bulk insert returns false, the update batch is not
            // attempted and the method returns false.
            return Core.Shared.Utilities.DataMapping.InsertMultipleData<TaxTotalsModel>(Core.Shared.Helpers.RHSettingsBase.ConnectionString, inserted, "TaxTotals") &&
                   Core.Shared.Utilities.DataMapping.UpdateMultipleData<TaxTotalsModel>(Core.Shared.Helpers.RHSettingsBase.ConnectionString, updated, "TaxTotals");
        }

        private ITaxTotals GetByBatchNumberAndTaxID(int batchNumber, int taxId)
        {
            var command = new SqlCommand(SQL_SELECT_SINGLE_BY_BATCHNUMBER_AND_TAXID);
            command.Parameters.AddWithValue("@BatchNumber", batchNumber);
            command.Parameters.AddWithValue("@TaxID", taxId);
            var result = OnExecuteQuery(command, true);
            // Returns the first matching row, or null when the query yields nothing or null.
            if (result != null && result.Any())
            {
                return result.FirstOrDefault();
            }
            return null;
        }
    }
}
