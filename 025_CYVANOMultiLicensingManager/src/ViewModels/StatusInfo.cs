/*
 * Bit flags filtering records by status; All is 3, both bits set.
 */
using System;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    [Flags]
    public enum StatusInfo
    {
        Active = 1,
        Inactive = 2,
        All = Active | Inactive
    }
}
