/*
 * Flags for configuration parameters, valued 0 and 1.
 */
using System;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    [Flags]
    public enum rrappConfigurationParam
    {
        Blank,
        WindowsAuth
    }
}
