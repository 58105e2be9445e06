/*
 * Stores loyalty report records in RHL_LoyaltyReports and finds them by ID among the loaded
 * models. Each inserted record gets a new Guid once the base insert accepts it.
 */
using System;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class LoyaltyReportFactory : LoyaltyFactoryBase<Models.LoyaltyReportModel>
    {
        protected override String GetTableName()
        {
            return "RHL_LoyaltyReports";
        }

        protected override Models.LoyaltyReportModel OnGetItemByKey(Object key)
        {
            return this.Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(Models.LoyaltyReportModel model)
        {
            if (!base.OnInsert(model))
            {
                return false;
            }

            model.ID = Guid.NewGuid();

            return true;
        }
    }
}
