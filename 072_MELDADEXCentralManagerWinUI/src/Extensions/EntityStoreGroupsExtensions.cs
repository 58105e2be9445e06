/*
 * Reports whether a store ID belongs to any of the given store groups whose Status is nonzero; a
 * null group list yields false.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Linq;

namespace MELDADEX.Central.Manager.WinUI.Extensions
{
    public static class EntityStoreGroupsExtensions
    {       
        public static bool IsAssociatedStoreInSelectedStoreGroups(this int storeId, IEnumerable<EntityStoreGroupModel> storeGroups) {

            if (storeGroups == null)
            {
                return false;
            }
           
            // Groups with Status 0 are skipped even when they contain the store.
            return storeGroups
                     .Any(sg =>
                            sg.Status != 0 &&
                            sg.Stores.FirstOrDefault(store => store.ID == storeId) != null);
        }
    }
}
