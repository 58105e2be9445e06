using System;
using System.Collections.Generic;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// The columns of dbo.Item that stock counts read and write, and the item's aliases.
    /// </summary>
    public partial class ItemModel
    {
        public DateTime? LastCounted { get; set; }
        public decimal Cost { get; set; }
        public string BinLocation { get; set; }
        public bool Inactive { get; set; }
        public int? SupplierId { get; set; }
        public byte[] DBTimeStamp { get; set; }

        public IList<AliasModel> Aliases { get; set; } = new List<AliasModel>();

        /// <summary>
        /// A row of dbo.Alias: another code under which the item ItemId is found.
        /// </summary>
        public class AliasModel
        {
            public int Id { get; set; }
            public int ItemId { get; set; }
            public string Alias { get; set; }
            public byte[] DBTimeStamp { get; set; }
        }
    }
}
