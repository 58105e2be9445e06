/*
 * Bit flags for grid actions a row allows.
 */
using System;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    [Flags]
    public enum OperationPermission
    {
        NONE = 0,
        CanEdit = 1,
        CanDelete = 2,
        CanCopy = 4,
        CanAdd = 8,
        /// <summary>
        /// 15 combines all four flags, for example CanEdit | CanDelete is 3.
        /// </summary>
        ALL = 15,
        /// <summary>
        /// EDIT, COPY and ADD are aliases; there is no DELETE alias.
        /// </summary>
        EDIT = CanEdit,
        COPY = CanCopy,
        ADD = CanAdd
    }
}
