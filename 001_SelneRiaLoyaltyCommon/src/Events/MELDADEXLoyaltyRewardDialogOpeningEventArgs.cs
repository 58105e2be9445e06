using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SelneRia.Loyalty.Common.Events
{
    /// <summary>
    /// Delegate for Loyalty Reward Dialog Opening
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void MELDADEXLoyaltyRewardDialogOpeningEventHandler(object sender, MELDADEXLoyaltyRewardDialogOpeningEventArgs args);

    /// <summary>
    /// Event Args for Loyalty Reward Dialog Opening
    /// </summary>
    public class MELDADEXLoyaltyRewardDialogOpeningEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the loyalty program ids.
        /// </summary>
        public List<Guid> LoyaltyPrograms { get; set; }
    }
}
