/*
 * Gives cached access to the "Department" table through the shared factory base, and checks
 * whether a department code exists by querying the database directly rather than the cache.
 */
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class DepartmentFactory : CacheableFactoryBase<IDepartment, DepartmentModel>, IDepartmentFactory
    {
        /// <summary>
        /// This is typed as the concrete class, unlike the other factories, so Instance exposes
        /// DepartmentFactory rather than only IDepartmentFactory.
        /// </summary>
        private static DepartmentFactory instance;

        private DepartmentFactory()
        {
            SynchronizeUsingDBTimeStamp = false;
            IsIgnoreSynchronizeCache = true;
        }

        public static DepartmentFactory Instance
        {
            get
            {
                if ((instance) == null)
                {
                    instance = new DepartmentFactory();
                }
                return instance;
            }
        }

        protected override string TableName => "Department";

        /// <summary>
        /// Quotes are doubled before the code is spliced into the literal, for example A'B becomes
        /// A''B. Null input interpolates as empty. The method returns true only for a non-null
        /// scalar whose string form is "True".
        /// </summary>
        public bool ValidateCode(string departmentCode)
        {
            var safeCode = departmentCode?.Replace("'", "''");
            var returnValue = OnExecuteScalar($"SELECT CAST(CASE WHEN EXISTS(SELECT * FROM[dbo].[Department] where[code] = '{safeCode}') THEN 1 ELSE 0 END AS BIT)");
            return returnValue != null && returnValue.ToString() == "True";
        }
    }
}
