/*
 * Pairs an item with its extension model so both arrive in one JSON body.
 */
using SelneRia.POS.Models.Transaction;

namespace MELDADEXDemoCentralServerUpdateItemExtensionV2.DTO
{
    public class ItemPostDTO
    {
        public ItemModel ItemModel { get; set; }
        public ItemExtModel ItemExtModel { get; set; }
    }
}
