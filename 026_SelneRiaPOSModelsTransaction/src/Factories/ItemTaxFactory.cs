/*
 * Loads rows of the ItemTax table through a cache-backed factory that is created once and shared
 * through Instance, then fills derived fields on each model with PopulateData. PopulateData turns
 * the Options code into a flag, looks up each non-zero TaxID01 to TaxID10 column in
 * SalesTaxFactory to build SalesTaxCollection, and sums their percentages. GetByTransactionEntryId
 * uses SQL to find the ItemTax row whose tax columns match the taxes recorded for a transaction
 * entry, and then loads that row by its ID.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    #region NameSpaces
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Extensions;
    #endregion

    internal class ItemTaxFactory : CacheableFactoryBase<IItemTax, ItemTaxModel>, IItemTaxFactory
    {
        /// <summary>
        /// The list is seeded with 0 so that unused tax columns, which hold 0, pass every IN test,
        /// and TAXID01 &lt;&gt; 0 drops rows with no tax at all. The sum check also rejects partial
        /// or repeated matches. For example, if the entry has taxes 3 and 5, the list is {0,3,5}
        /// with sum 8. A row holding 3,5 and zeros matches, while a row holding 3,3 (sum 6) or only
        /// 5 does not.
        /// </summary>
        private const string SQL_SELECT_BY_TRANSACTIONENTRYID = @"DECLARE @TAXIDLIST TABLE (TaxID INT)
INSERT INTO @TAXIDLIST VALUES (0)

INSERT INTO @TAXIDLIST (TaxID)
SELECT TaxID
FROM TaxEntry
WHERE TransactionEntryId = @TransactionEntryId

Select ID from ItemTax 
WHERE 
(TAXID01 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID02 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID03 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID04 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID05 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID06 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID07 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID08 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID09 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID10 IN (SELECT TaxID FROM @TAXIDLIST))
AND (TAXID01 <> 0)
AND (TAXID01 + TAXID02 + TAXID03 +TAXID04 +TAXID05
+TAXID06 +TAXID07 +TAXID08 +TAXID09 +TAXID10)
 = (SELECT SUM(TaxID)  FROM @TAXIDLIST) -- prevent duplicated Tax on ItemTax

";

        /// <summary>
        /// The prefix is joined with a two-digit counter to build the names TaxID01 through
        /// TaxID10, which PopulateData reads through GetPropertyValue.
        /// </summary>
        private const string TaxFieldString = "TaxID"; //// Should have prefix "TaxID"

        /// <summary>
        /// This is created on first access to Instance and reused after that.
        /// </summary>
        private static ItemTaxFactory instance;

        private ItemTaxFactory()
        {
            this.SynchronizeUsingDBTimeStamp = false;
            this.IsIgnoreSynchronizeCache = true;
        }

        public static ItemTaxFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ItemTaxFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get
            {
                return "ItemTax";
            }
        }

        protected override bool OnSave(IItemTax model)
        {
            return base.OnSave(model);
        }

        protected override bool OnSave(IEnumerable<IItemTax> models)
        {
            return base.OnSave(models);
        }

        /// <summary>
        /// When the cached lookup misses, the item is read from the database instead. Derived
        /// fields are filled on the object returned by Clone, not on the item obtained from the
        /// base lookup.
        /// </summary>
        protected override IItemTax OnGetByID(object id)
        {
            var item = base.OnGetByID(id);

            //If cannot catch data from Cache, forced to get data from database (NoneCache)
            if (item == null)
            {
                item = base.OnGetByID_NonCache(id);
                if (item == null) return null;
            }

            var clonedItemTax = item.Clone();
            this.PopulateData(clonedItemTax);
            return clonedItemTax;
        }

        protected override IEnumerable<IItemTax> OnGetAll()
        {
            // Unlike OnGetByID, derived fields here are filled on the returned items themselves.
            var itemTaxCollection = base.OnGetAll();

            foreach (var itemTax in itemTaxCollection)
            {
                this.PopulateData(itemTax);
            }
            return itemTaxCollection;
        }

        public IItemTax GetByTransactionEntryId(int transactionEntryId)
        {
            var command = new SqlCommand(SQL_SELECT_BY_TRANSACTIONENTRYID);

            command.Parameters.AddWithValue("@TransactionEntryId", transactionEntryId);

            var id = this.OnExecuteScalar<int>(command);

            // A null or 0 result means no ItemTax row matched the entry's taxes.
            if (id.HasValue && id != 0)
            {
                var itemTax = this.GetByID(id);
                this.PopulateData(itemTax);
                return itemTax;
            }

            return null;
        }

        public decimal GetTotalTaxRateByItemTaxId(int itemTaxID)
        {
            // This calls OnGetByID directly, so SalesTaxCollection is already populated. An
            // unknown ID gives 0.
            var itemTax = this.OnGetByID(itemTaxID);
            if (itemTax != null && itemTax.SalesTaxCollection != null)
            {
                return (decimal)itemTax.SalesTaxCollection.Sum(x => x.Percentage);
            }

            return 0;
        }

        private void PopulateData(IItemTax currentItemTaxModel)
        {
            if (currentItemTaxModel != null)
            {
                currentItemTaxModel.SalesTaxCollection = new System.Collections.ObjectModel.ObservableCollection<ISalesTax>();
                //// Populate "Options" detail

                if (currentItemTaxModel.Options == 1)
                {
                    currentItemTaxModel.ComputeTaxOnPriceMinusCost = true;
                }
                else if (currentItemTaxModel.Options == 2)
                {
                    currentItemTaxModel.ComputeTaxOnCostInsteadOfPrice = true;
                }
                else if (currentItemTaxModel.Options == 3)
                {
                    currentItemTaxModel.ComputeTaxOnItemWeightInsteadOfPrice = true;
                }

                //// Populate SalesTaxCollection
                List<int> taxIdsList = new List<int>();
                // Columns holding 0 or a negative value are skipped. Tax IDs that SalesTaxFactory
                // cannot find are also left out of the collection.
                for (int cnt = 1; cnt <= 10; cnt++) //Because recognized 10 taxes
                {
                    var propertyName = TaxFieldString + cnt.ToString("00");
                    int taxId = currentItemTaxModel.GetPropertyValue<int>(propertyName);
                    if (taxId > 0)
                    {
                        taxIdsList.Add(taxId);
                    }
                }

                if (taxIdsList.Any())
                {
                    foreach (var taxId in taxIdsList)
                    {
                        var salesTax = SalesTaxFactory.Instance.GetByID(taxId);
                        if (salesTax != null)
                        {
                            currentItemTaxModel.SalesTaxCollection.Add(salesTax);
                        }
                    }
                }

                // The total is reset before summing, so repeated calls do not accumulate. For
                // example, taxes of 5 and 2.5 give a total of 7.5.
                currentItemTaxModel.TotalTaxPercentage = 0;

                //// Merge total of tax percentage
                foreach (var salesTax in currentItemTaxModel.SalesTaxCollection)
                {
                    currentItemTaxModel.TotalTaxPercentage += salesTax.Percentage;
                }
            }
        }
    }
}
