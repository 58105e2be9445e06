using System;
using System.ComponentModel.DataAnnotations;
using System.Transactions;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Defines a model that represents a URL shown on a net display channel.
    /// </summary>
    public class NetDisplayURLModel : CacheableModelBase, INetDisplayURL
    {
        /// <summary>
        /// Defines the primary key of the URL entry.
        /// </summary>

        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Defines the channel the URL belongs to.
        /// </summary>
        public int ChannelID { get; set; }

        /// <summary>
        /// Address shown on the channel; this class applies no format check.
        /// </summary>
        public string URL { get; set; }

        public int Seconds { get; set; }
        /// <summary>
        /// Defines the Order of URL to display
        /// </summary>
        public int OrderPosition { get; set; }

      /// <summary>
      /// Time of the last change to the entry; nothing in this class sets it.
      /// </summary>
      public DateTime LastUpdated { get; set; }
       
    }
}
