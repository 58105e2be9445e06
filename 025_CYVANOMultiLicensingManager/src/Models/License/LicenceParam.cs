/*
 * Holds an application's licence details (version, number, code, options byte, HQ flag and
 * status), and Valid is true only when AppCode is non-empty and AppNumber is non-zero.
 */
namespace CYVANO.MultiLicensingManager.Models.License
{
    using System;

    internal class LicenceParam
    {
        #region Fields

        internal Version AppVersion;
        internal int AppNumber;
        internal string AppCode;
        internal byte Options = 0xff;
        internal bool DatabaseHQ;
        internal LicenceStatus Status;
        #endregion //Fields

        #region Properties

        internal bool Valid
        {
            get
            {
                return !string.IsNullOrEmpty(AppCode) && AppNumber != 0;
            }
        }

        #endregion //Properties
    }
}
