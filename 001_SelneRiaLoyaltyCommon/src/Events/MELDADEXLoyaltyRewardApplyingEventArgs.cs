using System.ComponentModel;
using SelneRia.Loyalty.Common.Models;

namespace SelneRia.Loyalty.Common.Events
{
    /// <summary>
    /// Delegate for Loyalty Reward Applying
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void MELDADEXLoyaltyRewardApplyingEventHandler(object sender, MELDADEXLoyaltyRewardApplyingEventArgs args);

    /// <summary>
    /// Event Args for Loyalty Reward Applying
    /// </summary>
    public class MELDADEXLoyaltyRewardApplyingEventArgs : CancelEventArgs
    {
    }
}
