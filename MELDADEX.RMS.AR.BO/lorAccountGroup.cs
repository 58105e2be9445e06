using System;
using MELDADEX.APP.BO;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// An account group as lookups list it (AR_AccountGroup): its name, credit limit, payment term
    /// and finance charge, which a new account in the group takes.
    /// </summary>
    [Serializable]
    public class lorAccountGroup : lorBase
    {
        public decimal CreditLimit { get; set; }

        public int PayTermsID { get; set; }

        public int FinChargeID { get; set; }
    }
}
