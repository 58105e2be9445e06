/*
 * Configuration types with explicit values from 0 to 10.
 */
using System;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    [Flags]
    public enum rrappConfigurationType
    {
        Blank = 0,
        Database = 1,
        Client = 2,
        Server = 4,
        /// <summary>
        /// The 'Regsiter' spelling is the member name callers must use.
        /// </summary>
        Regsiter = 5,
        Path = 6,
        Templates = 7,
        Offline = 8,
        Smtp = 9,
        PrinterSettings = 10
    }
}
