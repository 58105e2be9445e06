using System;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.SyncClientHelper
{
    public partial class SyncClientHelper : IDisposable
    {
        /// <summary>
        /// Creates or updates the counterpart of a synced transfer order: the order's business
        /// object is mirrored for central and the other store by SendJob_Purchase.
        /// </summary>
        private Task CreateORUpdateCoRelativeOrder(BusinessObject createdBo, int POType)
        {
            return SendJob_Purchase(createdBo, POType);
        }
    }
}
