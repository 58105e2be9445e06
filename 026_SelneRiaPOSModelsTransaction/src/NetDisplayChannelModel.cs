using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Cacheable display channel keyed by ID, with LastUpdated stored beside the channel's
    /// settings.
    /// </summary>
    public class NetDisplayChannelModel : CacheableModelBase, INetDisplayChannel
    {
        // Private Fields

        // Public Properties
        // Explicitly define Key
        [Key]
        public int ID { get; set; }

        public bool ShowCurrentItem { get; set; }
        public string Name { get; set; }
        public DateTime LastUpdated { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a collection;
        /// ObservableCollection raises change events when URLs are added or removed.
        /// </summary>
        public ObservableCollection<INetDisplayURL> NetDisplayURLs { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
