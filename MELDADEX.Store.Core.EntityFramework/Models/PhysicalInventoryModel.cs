using MELDADEX.Store.Core.EntityFramework.Enums;
using System;
using System.Collections.Generic;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.PhysicalInventory, the header of a count; its entries are filled when they are read.
    /// A new count is open from the time it is made.
    /// </summary>
    public class PhysicalInventoryModel
    {
        public int Id { get; set; }
        public string Code { get; set; } = string.Empty;
        public string Description { get; set; }
        public PhysicalInventoryStatus Status { get; set; }
        public DateTime OpenTime { get; set; } = DateTime.Now;
        public DateTime? LastRefresh { get; set; }
        public DateTime? CloseTime { get; set; }

        public IList<PhysicalInventoryEntryModel> PhysicalInventoryEntries { get; set; } = new List<PhysicalInventoryEntryModel>();
    }
}
