/*
 * Message record keyed by ID, with a title, message text and a short AgeLimit; both interface
 * members are explicit, and IsPrimaryEntity is always true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Item
{
    public class ItemMessageModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        public short AgeLimit { get; set; }
        public int HQID { get; set; }
        [Key]
        public int ID { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
        bool IEntityStoreGroupAssociatedStores.IsPrimaryEntity
        {
            get { return true; }
        }

        Func<IEnumerable<int>> IEntityStoreGroupAssociatedStores.Stores { get; set; }

        /// <summary>
        /// The names of the grid columns that show this model.
        /// </summary>
        public static class Property
        {
            /// <summary>
            /// Each value equals a property name above. Renaming a property leaves these strings as
            /// they are, so the property and its constant must be changed together.
            /// </summary>
            public const string ID = "ID";
            public const string Title = "Title";
            public const string AgeLimit = "AgeLimit";
            public const string Message = "Message";
        }
    }
}
