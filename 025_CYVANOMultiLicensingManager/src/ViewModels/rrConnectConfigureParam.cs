/*
 * Flags marked as connect or configure parameters, valued 0 and 1.
 */
using System;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    [Flags]
    public enum rrConnectConfigureParam
    {
        Configure,
        Connect
    }
}
