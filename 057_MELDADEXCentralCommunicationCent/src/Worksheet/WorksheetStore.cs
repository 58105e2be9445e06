/*
 * Holds two plain data classes with no behaviour. WorksheetStore pairs a worksheet with a store
 * and carries its status, style, title, dates and SyncGuid. WorksheetStoreJob ties one worksheet
 * record, identified by style and record ID, to a worksheet-store entry, a store and a job
 * SyncGuid.
 */
using System;
using System.Data.SqlClient;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class WorksheetStore
    {
        public int ID { get; set; }
        public int WorksheetID { get; set; }
        public int StoreID { get; set; }
        public int Status { get; set; }
        public DateTime DateProcessed { get; set; }
        public int Style { get; set; }
        public string Title { get; set; }
        public DateTime EffectiveDate { get; set; }
        public Guid SyncGuid { get; set; }

        public Int16 Originator { get; set; }
    }

    public class WorksheetStoreJob
    {
        public int ID { get; set; }

        public int WorksheetStoreID { get; set; }

        public int WorksheetStyle { get; set; }

        public int WorksheetRecordID { get; set; }

        public int StoreID { get; set; }

        public Guid JobSyncGuid { get; set; }

        public int Status { get; set; }
    }
}
