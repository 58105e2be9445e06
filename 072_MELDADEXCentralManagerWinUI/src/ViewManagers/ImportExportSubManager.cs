/*
 * Enumerations shared by import and export handling: which file dialog to open, and which file
 * format to use (tab-separated, comma-separated or XML).
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common.Helper;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using MELDADEX.Central.Manager.Interfaces;
using Logger = MELDADEX.Central.Communication.Components.MELDEZOLogger;
using MELDADEX.Entities.ExtendedProperties;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml.XPath;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
  public enum DialogType
  {
    ImportFile,
    ExportFile
  }

  /// <summary>
  /// Members take the implicit values 0, 1 and 2 in declaration order, so reordering them changes
  /// any stored numeric value.
  /// </summary>
  public enum ImportExportFileType
  {
    CSVTab,
    CSVComma,
    XML
  }
}
