/*
 * Wraps a worksheet model with its sync job GUID and business object, plus Posted and Failed
 * flags. The new() constraint lets generic code create a T directly.
 */
namespace MELDADEX.Central.Communication.Central.Extension.Worksheet.Models
{
    using System;
    using MELDADEX.Communication.Core.Models;
    using MELDADEX.Central.Communication.Central.Worksheet;

    public class WorksheetModelExt<T> where T : IWorksheetModel, new()
    {
        public Guid JobSyncGuid { get; set; }
        public BusinessObject BusinessObject { get; set; }
        public T Model { get; set; }

        public bool Posted { get; set; }
        public bool Failed { get; set; }
    }
}
