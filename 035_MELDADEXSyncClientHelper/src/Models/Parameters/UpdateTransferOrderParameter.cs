/*
 * Carries an order number, type, store and central service ID on top of the base business command
 * parameter.
 */
using System;

namespace MELDADEX.SyncClientHelper.Models.Parameters
{
    public class UpdateTransferOrderParameter : MELDADEX.Communication.Core.Models.BusinessCommandParameter
    {
        public string OrderNumber { get; set; }
        public int POType { get; set; }
        public int StoreID { get; set; }
        public Guid CentralServiceID { get; set; }
    }
}
