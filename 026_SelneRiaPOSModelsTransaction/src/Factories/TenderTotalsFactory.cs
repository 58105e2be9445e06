/*
 * Reads and updates per-batch tender totals, where each row ties a batch to a tender with opening
 * and closing amounts in base and foreign currency. Open or close amounts are written onto the
 * newest row for a batch and tender. They come either as one value copied to both columns or from
 * a tender entry converted by its tender's exchange rate. Updates return false when no such row
 * exists.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>A tender totals factory.</summary>
    /// <seealso cref="FactoryBase{T,O}"/>
    /// <seealso cref="ITenderTotalsFactory"/>
    internal class TenderTotalsFactory : FactoryBase<ITenderTotals, TenderTotalsModel>, ITenderTotalsFactory
    {
        /// <summary>
        /// TOP(1) with ORDER BY ID Desc picks the newest row when a batch holds several rows for
        /// one tender.
        /// </summary>
        const string SQL_SELECT_SINGLE_BY_BATCHNUMBER_AND_TENDERID = "SELECT TOP(1) * FROM [TenderTotals] "
                                                        + " WHERE [BatchNumber]=@BatchNumber AND [TenderID]=@TenderID ORDER BY ID Desc";

        /// <summary>
        /// The join drops totals for tenders whose Code is null or whose Tender row is missing;
        /// results come newest first.
        /// </summary>
        const string SQL_SELECT_MULTIPLE_BY_BATCHNUMBER = "SELECT td.* FROM [TenderTotals] td join [Tender] t on  td.TenderID = t.ID "
                                                          + " WHERE [BatchNumber]=@BatchNumber AND t.Code is not null ORDER BY td.ID Desc";


        static ITenderTotalsFactory instance;

        TenderTotalsFactory() : base()
        {

        }

        #region ITenderTotalsFactory Members

        public static ITenderTotalsFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TenderTotalsFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "TenderTotals"; }
        }

        public ITenderTotals GetByBatchNumberAndTenderId(int batchNumber, int tenderID)
        {
            var command = new SqlCommand(SQL_SELECT_SINGLE_BY_BATCHNUMBER_AND_TENDERID);
            command.Parameters.AddWithValue("@BatchNumber", batchNumber);
            command.Parameters.AddWithValue("@TenderID", tenderID);

            return OnGetFirstModel(command);
        }

        public IEnumerable<ITenderTotals> GetCollectionByBatchNumber(int batchNumber)
        {
            var command = new SqlCommand(SQL_SELECT_MULTIPLE_BY_BATCHNUMBER);
            command.Parameters.AddWithValue("@BatchNumber", batchNumber);

            return OnExecuteQuery(command, true);
        }

        public ITenderTotals GetFullByID(int id)
        {
            var model = GetByID(id);
            FinalizeModel(model);
            return model;
        }

        public bool UpdateOpenOrClose(int batchNumber, int tenderID, decimal value, bool isOpen = true)
        {
            var model = this.GetByBatchNumberAndTenderId(batchNumber, tenderID);

            if (model != null)
            {
                // This overload writes the same value to the base and foreign columns, with no
                // currency conversion.
                if (isOpen)
                {
                    model.Open = value;
                    model.OpenForeign = value;
                }
                else
                {
                    model.Close = value;
                    model.CloseForeign = value;
                }

                return OnUpdate(model);
            }

            return false;
        }

        public bool UpdateOpenOrClose(int batchNumber, ITenderEntry tenderEntry, bool isOpen = true)
        {
            // tenderEntry.Tender must be set, since its ID selects the row.
            var model = this.GetByBatchNumberAndTenderId(batchNumber, tenderEntry.Tender.ID);

            if (model != null)
            {
                // This changes the caller's entry: the entered amount becomes AmountForeign, and
                // for a foreign tender Amount is divided by the exchange rate and rounded to
                // GlobalParameters.PriceOnDiscoutingDecimalRound places. For example, 100 at rate
                // 4 gives Amount 25 and AmountForeign 100. With Amount 0 neither field changes, so
                // AmountForeign keeps its prior value.
                if (tenderEntry.Amount != 0)
                {
                    tenderEntry.AmountForeign = tenderEntry.Amount;

                    if (tenderEntry.Tender.IsForeign)
                    {
                        tenderEntry.Amount = decimal.Round(tenderEntry.Amount / (decimal)tenderEntry.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceOnDiscoutingDecimalRound);
                    }
                }

                if (isOpen)
                {
                    model.Open = tenderEntry.Amount;
                    model.OpenForeign = tenderEntry.AmountForeign;
                }
                else
                {
                    model.Close = tenderEntry.Amount;
                    model.CloseForeign = tenderEntry.AmountForeign;
                }

                return OnUpdate(model);
            }

            return false;
        }

        #endregion

        protected override void FinalizeModel(ITenderTotals model)
        {
            // Tender is filled in only when Transaction is set and TenderID is nonzero.
            if (model != null && Transaction != null && model.TenderID != 0)
            {
                model.Tender = Transaction.Tender_GetByID(model.TenderID);
            }
        }
    }
}
