/*
 * Declares a serializable lorBase subclass with nothing added to it.
 */
using System;
using MELDADEX.APP.BO;

namespace MELDADEX.RMS.AR.BO
{
    [Serializable]
    public class lorPaymentTerms : lorBase
    {
    }
}
