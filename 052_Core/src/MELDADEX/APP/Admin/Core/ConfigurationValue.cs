using System;
using System.Windows.Forms;
using System.IO;
using MELDADEX.APP.Core;
using System.Xml.Serialization;
using System.Data.Common;

namespace MELDADEX.APP.Admin.Core
{
    //===================================================
    #region rrappConfigurationType
    /// <summary>
    /// rrapp configuration file section type
    /// </summary>
    [Flags]
    public enum rrappConfigurationType
    {
        /// <summary>
        /// blank
        /// </summary>
        Blank = 0,

        /// <summary>
        /// database
        /// </summary>
        Database = 1,

        /// <summary>
        /// client
        /// </summary>
        Client = 2,

        /// <summary>
        /// connection string
        /// </summary>
        ConnectionString = 3,

        /// <summary>
        /// server
        /// </summary>
        Server = 4,

        /// <summary>
        /// register
        /// </summary>
        Regsiter = 5,

        /// <summary>
        /// path
        /// </summary>
        Path = 6,
        /// <summary>
        /// templates
        /// </summary>
        Templates = 7,
        /// <summary>
        /// offline
        /// </summary>
        Offline = 8,
        /// <summary>
        /// Smtp
        /// </summary>
        Smtp = 9,

        /// <summary>
        /// PrinterSettings
        /// </summary>
        PrinterSettings = 10,

        // The store database of the POP, which ForceInstallTables reads: the database section.
        POPDatabase = Database
    }
    #endregion


    /// <summary>
    /// _app configuration param
    /// </summary>
    [Flags]
    public enum rrappConfigurationParam
    {
        /// <summary>
        /// blank
        /// </summary>
        Blank = 0,

        /// <summary>
        /// integrated security
        /// </summary>
        WindowsAuth = 1
    }


    /// <summary>
    /// _connect configure param.
    /// </summary>
    [Flags]
    public enum rrConnectConfigureParam
    {
        /// <summary>
        /// The configure.
        /// </summary>
        Configure = 0,

        /// <summary>
        /// The connect.
        /// </summary>
        Connect = 1        
    }
}
