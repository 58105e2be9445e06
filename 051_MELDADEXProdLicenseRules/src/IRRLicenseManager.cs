/*
 * Declares a COM-visible, IDispatch-only interface with a fixed GUID; Build takes connection,
 * product, secret, name, KeySpecific and version, and both members report a bool.
 */
using System;
using System.Runtime.InteropServices;

namespace MELDADEX.ProdLicense.Rules
{
    [Guid("6C994955-0B33-4573-93CF-932CB74E105F")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRRLicenseManager
    {
        bool Build(string connectionstring, int productNumber, string secretCode, string productName, KeySpecific keySpecific, decimal appVersion);
        bool LoadLicenseManager();
    }
}
