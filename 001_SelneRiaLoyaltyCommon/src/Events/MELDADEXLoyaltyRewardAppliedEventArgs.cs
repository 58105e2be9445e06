using System.Collections.Generic;
using System.ComponentModel;
using SelneRia.Loyalty.Common.Models;

namespace SelneRia.Loyalty.Common.Events
{
    /// <summary>
    /// Delegate for Loyalty Reward Applied
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void MELDADEXLoyaltyRewardAppliedEventHandler(object sender, MELDADEXLoyaltyRewardAppliedEventArgs args);

    /// <summary>
    /// Event Args for Loyalty Reward Applied
    /// </summary>
    public class MELDADEXLoyaltyRewardAppliedEventArgs : CancelEventArgs
    {
        /// <summary>
        /// gets and sets the redeemed points
        /// </summary>
        public List<PointsHistoryModel> RedeemedPoints { get; set; } 
    }
}
