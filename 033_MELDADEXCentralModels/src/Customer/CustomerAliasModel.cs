using System.ComponentModel.DataAnnotations;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Customer
{
    /// <summary>
    /// IsUpdating is a plain flag and raises no change notification when it is set.
    /// </summary>
    public class CustomerAliasModel: SynchronizableModel
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>
        /// The account number.
        /// </value>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the account alias.
        /// </summary>
        /// <value>
        /// The account alias.
        /// </value>
        [ToStringField(DisplayName = "Account Alias")]
        public string AccountAlias { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="CustomerAliasModel"/> is not new.
        /// </summary>
        /// <value>
        ///   <c>true</c> if not new; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotNew
        {
            // An ID of zero marks an alias that is not yet saved. Any other ID, including a
            // negative one, counts as existing.
            get { return ID != 0; }
        }

        /// <summary>
        /// If waiting for response from server side.
        /// </summary>
        public bool IsUpdating { get; set; }
    }
}
