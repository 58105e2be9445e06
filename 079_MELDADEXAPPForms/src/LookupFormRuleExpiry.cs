using System;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// The default lookup rule: a lookup form's loaded rows stay valid until the rule is reset
    /// (the data changed) or they are older than the expiry time.
    /// </summary>
    public class LookupFormRuleExpiry : ILookupFormRule
    {
        public static readonly TimeSpan Expiry = TimeSpan.FromMinutes(5);

        private DateTime _stamp;

        public LookupFormRuleExpiry()
        {
            Reset();
        }

        public DateTime TimeStamp
        {
            get { return _stamp; }
        }

        /// <summary>
        /// True when rows loaded at the given time are still good.
        /// </summary>
        public bool Validate(DateTime timestamp)
        {
            return timestamp >= _stamp && DateTime.Now - timestamp < Expiry;
        }

        public void Reset()
        {
            _stamp = DateTime.Now;
        }
    }
}
