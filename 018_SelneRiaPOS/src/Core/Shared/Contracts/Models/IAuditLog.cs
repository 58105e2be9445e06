namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives

    using System;
    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion

    /// <summary>
    /// <para>The IAuditLog type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IAuditLog",
        "IAuditLog",
        "808bfce0-87b9-49f8-a061-d859ee6e1103",
        true,
        false,
        "Model"
    )]
    public interface IAuditLog : IModel
    {
        #region Properties
        #region Public
        #region Instance
        #region ReadWrite

        /// <summary>
        /// Gets or sets the user identifier.
        /// </summary>
        /// <value>
        /// The user identifier.
        /// </value>
        int UserID { get; set; }

        /// <summary>
        /// Gets or sets the operation.
        /// </summary>
        /// <value>
        /// The operation.
        /// </value>
        int Operation { get; set; }

        /// <summary>
        /// Gets or sets the record identifier.
        /// </summary>
        /// <value>
        /// The record identifier.
        /// </value>
        int? RecordID { get; set; }

        /// <summary>
        /// Gets or sets the additional information.
        /// </summary>
        /// <value>
        /// The additional information.
        /// </value>
        string AdditionalInfo { get; set; }

        /// <summary>
        /// Gets or sets the database date time.
        /// </summary>
        /// <value>
        /// The database date time.
        /// </value>
        DateTime DBDateTime { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
