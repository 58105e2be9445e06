/*
 * Reads charge records from POA_Charge. The loaded models are looked up by Code, while
 * GetChargeCodeById reads one code from the database by ID.
 */
using SelneRia.Loyalty.Common.PosModels;
using MELDADEX.Framework.Helpers;
using System;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class POA_ChargeFactory : LoyaltyFactoryBase<POA_ChargeModel>
    {
        public override bool LazyLoad
        {
            get
            {
                return true;
            }
        }

        public string GetChargeCodeById(string id)
        {
            id = SqlValueHelper.QualifyStringValueForQuery(id ?? string.Empty);
            // A null id is treated as empty, and the method returns an empty string when no row
            // matches or the code is null.
            return DataHelpers.ExecuteScalar(this.ConnectionString, "SELECT [Code] FROM [POA_Charge] WHERE [ID] = '" + id + "'")?.ToString() ?? string.Empty;
        }

        protected override String GetTableName()
        {
            return "POA_Charge";
        }

        protected override POA_ChargeModel OnGetItemByKey(Object key)
        {
            // Callers pass the charge code here, not the record ID.
            return this.Models.FirstOrDefault(o => o.Code.Equals(key));
        }
    }
}
