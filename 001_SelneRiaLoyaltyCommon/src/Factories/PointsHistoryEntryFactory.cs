/*
 * Reads points history entry rows from RHL_PointsHistoryEntry for one points history ID or for
 * several. Each inserted entry gets a new Guid once the base insert accepts it.
 */
using SelneRia.Loyalty.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneRia.Loyalty.Common.Factories
{
    public class PointsHistoryEntryFactory : LoyaltyFactoryBase<PointsHistoryEntryModel>
    {
        public override bool LazyLoad
        {
            get
            {
                return true;
            }
        }

        public IEnumerable<PointsHistoryEntryModel> GetPointHistoryEntries(Guid pointHistoryId)
        {
            // The Guid is written in its default text form between quotes.
            string queryToSearch = string.Format("SELECT * FROM [RHL_PointsHistoryEntry] WHERE [PointsHistoryID] = '{0}'",pointHistoryId);
            return this.GetItems(queryToSearch);
        }

        public IEnumerable<PointsHistoryEntryModel> GetPointHistoryEntries(IEnumerable<Guid> pointHistoryIds)
        {
            // An empty ID sequence returns an empty list without querying, which also avoids
            // running an empty IN list.
            if (!pointHistoryIds.Any())
            {
                return new List<PointsHistoryEntryModel>();
            }
            // The sequence is enumerated a second time here. For example, IDs a and b produce IN
            // ('a','b').
            string queryToSearch = "SELECT * FROM [RHL_PointsHistoryEntry] WHERE [PointsHistoryID] IN ('" + string.Join("','", pointHistoryIds) + "')";
            return this.GetItems(queryToSearch);
        }

        protected override String GetTableName()
        {
            return "RHL_PointsHistoryEntry";
        }

        protected override PointsHistoryEntryModel OnGetItemByKey(Object key)
        {
            return this.Models.FirstOrDefault(o => o.ID.Equals(key));
        }

        protected override bool OnInsert(PointsHistoryEntryModel model)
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
