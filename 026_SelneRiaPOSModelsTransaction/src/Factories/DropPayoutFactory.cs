/*
 * Exposes the DropPayout table through the generic factory base, whose inherited operations do all
 * the work once TableName names the table. The class itself adds only a lazily created single
 * instance reached through Instance.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class DropPayoutFactory : FactoryBase<IDropPayout, DropPayoutModel>, IDropPayoutFactory
    {
        #region Constructor

        /// <summary>
        /// Private, so Instance is the only source of the factory.
        /// </summary>
        private DropPayoutFactory()
        {
        }

        #endregion

        #region Properties        

        protected override string TableName
        {
            get { return "DropPayout"; }
        }

        #endregion

        #region DropPayoutFactory Members      

        public static IDropPayoutFactory Instance
        {
            get
            {
                // The first access creates the instance; later calls return the same one.
                if (instance == null)
                {
                    instance = new DropPayoutFactory();
                }
                return instance;
            }
        }

        #endregion

        #region Fields

        static IDropPayoutFactory instance;

        #endregion
    }
}
