using System;
using System.ComponentModel;

namespace SelneRia.Loyalty.Common.Events
{
    /// <summary>
    /// Delegate for Loyalty Points Collecting
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void MELDADEXLoyaltyPointsCollectingEventHandler(object sender, MELDADEXLoyaltyPointsCollectingEventArgs args);

    /// <summary>
    /// Event Args for Loyalty Points Collecting
    /// </summary>
    public class MELDADEXLoyaltyPointsCollectingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the loyalty program id.
        /// </summary>
        public Guid LoyaltyProgramID { get; set; }
    }
}
