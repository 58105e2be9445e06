/*
 * Valid is true only when AppCode is neither null nor empty and AppNumber is nonzero; the other
 * fields play no part. Options starts at 255, with all eight bits set.
 */
using MELDADEX.ProdLicense.Rules;
using System;

namespace SelneRia.POS.Models
{
    public class LicenceParam
    {
        public Version AppVersion;
        public int AppNumber;
        public string AppCode;
        public bool DatabaseHQ;
        public LicenceStatus Status;

        public bool Valid
        {
            get
            {
                if (AppCode == null) return false;
                if (AppCode == string.Empty) return false;
                if (AppNumber == 0) return false;
                return true;
            }
        }

        public Byte Options = 255;
    }
}
