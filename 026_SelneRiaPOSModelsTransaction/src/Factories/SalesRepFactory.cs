/*
 * Reads sales reps from the SalesRep table through CacheableFactoryBase, exposed as one lazily
 * created instance. Both the number lookup and the get-all query given to the base class leave out
 * any rep whose SalesRepExt XML has an Inactive property equal to 1.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Data.SqlClient;


namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class SalesRepFactory : CacheableFactoryBase<ISalesRep, SalesRepModel>, ISalesRepFactory
    {
        /// <summary>
        /// XmlData.value reads the first Property element named Inactive as a bit. A rep with no
        /// SalesRepExt row, or with no such property, stays in the result.
        /// </summary>
        private const string SQL_GET_SalesRep_BY_NUMBER = "SELECT * FROM [SalesRep] Where [Number]=@Number AND " +
                                                          " [ID] NOT IN (SELECT [SalesRepId] FROM " +
                                                          " SalesRepExt WHERE XmlData.value('(/ExtendedProperties" +
                                                          "/Property[@Name = \"Inactive\"])[1]', 'bit') = '1')";

        private static ISalesRepFactory instance;


        private SalesRepFactory()
        {
        }

        /// <summary>
        /// Creates the factory on first access and returns that same object on every later access.
        /// </summary>
        public static ISalesRepFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new SalesRepFactory();

                return instance;
            }
        }

        #region Property

        protected override string TableName
        {
            get { return "SalesRep"; }
        }


        #endregion

        /// <summary>
        /// Returns every rep with that number that is not marked inactive.
        /// </summary>
        public IEnumerable<ISalesRep> GetCollectionByNumber(string number)
        {
            SqlCommand command = new SqlCommand(SQL_GET_SalesRep_BY_NUMBER);
            command.Parameters.AddWithValue("@Number", number);

            return OnExecuteQuery(command);
        }

        /// <summary>
        /// Uses the same inactive filter as the number lookup, so reps flagged inactive never enter
        /// the cached set.
        /// </summary>
        protected override string GenerateGetAllModelQuery()
        {
            const string sqlCmdGetAllProperty = "SELECT * FROM [SalesRep] WHERE [ID] " +
                                                " NOT IN (SELECT [SalesRepId] FROM  SalesRepExt" +
                                                " WHERE XmlData.value('(/ExtendedProperties/Property[@Name =" +
                                                " \"Inactive\"])[1]', 'bit') = '1')";
            return sqlCmdGetAllProperty;
        }

        /// <summary>
        /// Overridden with an empty body, so no extra work runs in this class when the cache
        /// updates.
        /// </summary>
        protected override void OnUpdateCached()
        {
        }
    }
}
