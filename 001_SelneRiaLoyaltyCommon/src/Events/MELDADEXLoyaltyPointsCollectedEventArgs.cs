using System;
using System.Collections.Generic;
using SelneRia.Loyalty.Common.Models;

namespace SelneRia.Loyalty.Common.Events
{
    /// <summary>
    /// Delegate for Loyalty Points Collected
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void MELDADEXLoyaltyPointsCollectedEventHandler(object sender, MELDADEXLoyaltyPointsCollectedEventArgs args);

    /// <summary>
    /// Event Args for Loyalty Points Collected
    /// </summary>
    public class MELDADEXLoyaltyPointsCollectedEventArgs : EventArgs
    {
        /// <summary>
        /// gets and sets the points collected
        /// </summary>
        public List<PointsHistoryModel> PointsCollected { get; set; } 
    }

   
}
