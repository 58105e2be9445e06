using System;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// <para>
    /// The IBaseLayoutAndPanel type.
    /// <para>This type extracted from the framework.</para>
    /// </para>
    /// </summary>
    [InterfaceMetadata
    (
        "IBaseLayoutAndPanel",
        "IBaseLayoutAndPanel",
		"41c2367a-c10e-4c58-968d-8a3a0b9de388",
        true,
        false,
        "Model"
    )]
    public interface IBaseLayoutAndPanel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        string Data { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        string Version { get; set; }
        #endregion
    }
}
