/*
 * Event arguments that carry one untyped Result value to handlers.
 */
using System;

namespace SelneRia.POS.Contracts
{
    public class FullScreenControlClosedEventArgs : EventArgs
    {
        public object Result { get; set; }
    }
}
