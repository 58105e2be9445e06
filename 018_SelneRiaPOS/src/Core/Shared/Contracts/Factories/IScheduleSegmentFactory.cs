namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion


    /// <summary>
    /// <para>The IScheduleSegmentFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IScheduleSegmentFactory",
        "IScheduleSegmentFactory",
        "6C3B16A3-235C-43EE-902D-5B0B19C6A1AF",
        true,
        false,
        "Factory"
    )]
    public interface IScheduleSegmentFactory : IReadOnlyFactory<IScheduleSegment>
    {
        #region Methods
        #region Public
        #region Instance
        #region Read

        /// <summary>
        /// Slices.ScheduleSegment the collection.
        /// </summary>
        /// <param name="scheduleID">The schedule identifier.</param>
        /// <returns>
        /// A collection of IScheduleSegment.
        /// </returns>
        IEnumerable<IScheduleSegment> GetByScheduleID(int scheduleID);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
