namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    #endregion

    /// <summary>
    /// <para>The IStatsFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    public interface IStatsFactory : IReadOnlyFactory<IStat>
    {
        #region Methods
        #region Public
        #region Instance
        #region Read

        /// <summary>
        /// Slices.Stat the collection.
        /// </summary>
        /// <param name="groupBy">The group by.</param>
        /// <param name="period">The period.</param>
        /// <param name="dateTime">The date time.</param>
        /// <returns>
        /// A collection of IStat.
        /// </returns>
        IEnumerable<IStat> GetStatsByFilter(StatsGroupBy groupBy, StatsPeriod period, DateTime dateTime);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
