/*
 * Keeps running sales totals in the DailySales table, one row per type, type ID and calendar day.
 * Saving adds a record's Total to an existing row for the same key, or inserts a new row. The
 * batch save first merges duplicates in memory, then checks each merged key against the database,
 * and finally sends one insert batch and one update batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.Linq;
using SelneRia.POS.Core.Helpers;

namespace SelneRia.POS.Models.Transaction.Factories
{
    class DailySalesFactory : FactoryBase<IDailySales, DailySalesModel>, IDailySalesFactory
    {
        private const string SQL_SELECT_SINGLE_DAILYSALES_BY_TYPE_AND_TYPEID = "SELECT TOP(1) * FROM [DailySales] WHERE [TYPEID]=@TYPEID AND [TYPE]=@TYPE AND [DATE]=@DATE";

        /// <summary>
        /// The day comes from the database server's GETDATE, unlike GetByTypeAndTypeID, which uses
        /// the local DateTime.Today.
        /// </summary>
        private const string SQL_SELECT_TODAYSALES = "SELECT * FROM [DailySales] WHERE [Date]= CONVERT(DATE, GETDATE())";

        private const string SQL_SELECT_BYIDS = "SELECT * FROM [DailySales] WHERE [ID] in (@IDs)";

        private static IDailySalesFactory instance;

        private DailySalesFactory()
            : base()
        {
        }

        public static IDailySalesFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DailySalesFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get
            {
                return "DailySales";
            }
        }

        
        /// <summary>
        /// The time part is dropped so the lookup matches a whole day: a value at 14:30 becomes
        /// midnight of the same day, and a null date means today.
        /// </summary>
        public IDailySales GetByTypeAndTypeID(DailySalesType type, int typeId, DateTime? date = null)
        {
            if (date == null)
            {
                date = DateTime.Today;
            }
            else
            {
                date = date.Value.Date;
            }

            SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_SINGLE_DAILYSALES_BY_TYPE_AND_TYPEID);
            sqlCommand.Parameters.AddWithValue("@TYPEID", typeId);
            sqlCommand.Parameters.AddWithValue("@TYPE", (int)type);
            sqlCommand.Parameters.AddWithValue("@DATE", date);

            return this.OnGetFirstModel(sqlCommand);
        }

        public List<IDailySales> GetTodaySales()
        {
            return this.OnExecuteQuery(SQL_SELECT_TODAYSALES).ToList();
        }

        public List<IDailySales> GetByIds(List<int> idList)
        {
            // For IDs 3, 7 and 9, String.Join gives "3,7,9" and the Replace produces "IN (3,7,9)";
            // the IDs are placed into the SQL text as values rather than added as a parameter.
            var ids = String.Join(",", idList.ToArray()).TrimEnd(',');
            var sql = SQL_SELECT_BYIDS.Replace("@IDs", ids);

            return this.OnExecuteQuery(new SqlCommand(sql)).ToList();
        }

        /// <summary>
        /// Accumulates rather than replaces: if the stored row holds 50 and the model holds 20, the
        /// row is updated to 70. An insert result of -1 counts as failure.
        /// </summary>
        protected override bool OnSave(IDailySales model)
        {
            var existingRecord = GetByTypeAndTypeID(model.Type, model.TypeID, model.Date);

            if (existingRecord == null)
            {
                var result = this.OnInsert(model as DailySalesModel);
                return result != -1;
            }
            else
            {
                existingRecord.Total = existingRecord.Total + model.Total;
                return this.OnUpdate(existingRecord);
            }
        }

        protected override bool OnSave(IEnumerable<IDailySales> models)
        {
            List<IDailySales> newDailySalesRecords = new List<IDailySales>();

            //1. sum up the total with some duplicated records, to increase performance
            foreach (var dailySale in models)
            {
                // Dates are compared here by day, time ignored.
                var existingFlatRecord = newDailySalesRecords.FirstOrDefault(o => o.Type == dailySale.Type 
                                                                                && o.TypeID == dailySale.TypeID
                                                                                  && o.Date.Date == dailySale.Date.Date);
                // The first record seen for a key absorbs later duplicates, so the caller's object
                // has its Total increased in place, and the later duplicates are not saved
                // separately.
                if (existingFlatRecord != null)
                {
                    existingFlatRecord.Total += dailySale.Total;
                }
                else
                {
                    newDailySalesRecords.Add(dailySale);
                }
            }

            // Collects rows that already exist in the database, with their stored totals raised by
            // the merged amounts.
            List<IDailySales> updateDailySalesRecords = new List<IDailySales>();

            // 2. to validate foreach new flatting records, if it's already insert to database,
            // plus total amount and remove duplicate record
            foreach (var dailySale in newDailySalesRecords.ToList())
            {
                // The loop runs over a copy made by ToList, so removing merged records from
                // newDailySalesRecords inside it is allowed.
                var existingRecord = GetByTypeAndTypeID(dailySale.Type, dailySale.TypeID, dailySale.Date);

                if (existingRecord != null)
                {
                    // For example, inputs (type 1, ID 5, 10), (1, 5, 5) and (1, 6, 3) merge to
                    // totals 15 and 3; if a stored row for ID 5 holds 100, it is updated to 115
                    // and only ID 6 is inserted.
                    dailySale.ID = existingRecord.ID;
                    existingRecord.Total = existingRecord.Total + dailySale.Total;

                    updateDailySalesRecords.Add(existingRecord);
                    newDailySalesRecords.Remove(dailySale);
                }
            }


            // An empty list skips the call and counts as success. The update runs even when the
            // insert fails, and the method returns true only if both succeed.
            var insertResult = (newDailySalesRecords.Count == 0 || this.OnInsert(newDailySalesRecords));

            var updateResult = (updateDailySalesRecords.Count == 0 || this.OnUpdate(updateDailySalesRecords));
            
            return insertResult && updateResult;
        }
    }
}
