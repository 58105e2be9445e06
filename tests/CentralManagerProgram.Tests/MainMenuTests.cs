using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Config;
using MELDADEX.Central.Manager.WinUI.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The main window's menu (the embedded Config/UiConfig.json, read as the program reads it): each
    /// entry opens, through OpenView, a grid whose sub view manager and controller the grid window
    /// finds by name ("&lt;kind&gt;GridSubViewManager", "&lt;kind&gt;GridController"), or a form "&lt;name&gt;Form".
    /// </summary>
    public sealed class MainMenuTests
    {
        // The screens that stay out of the build for now (see README): their entries open nothing yet.
        private static readonly string[] ScreensOut =
        {
            "ListOfWorksheets",
        };

        private sealed class EmbeddedUiConfig : IUiConfigJsonProvider
        {
            string IUiConfigJsonProvider.GetConfigJson()
            {
                using (var stream = typeof(GridForm).Assembly.GetManifestResourceStream("MELDADEX.Central.Manager.WinUI.Config.UiConfig.json"))
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        [Fact]
        public void EveryMenuEntryFindsItsGridOrForm()
        {
            var config = ((IUiConfigManager)new UiConfigManager(new EmbeddedUiConfig())).GetConfig();
            var entries = config.OptionsMenu.Items.Where(o => o.UiType != UiType.Reports).SelectMany(o => o.Items).ToList();
            Assert.NotEmpty(entries);

            var unresolved = new List<string>();
            foreach (var entry in entries)
            {
                Assert.False(string.IsNullOrEmpty(entry.Token), entry.Name);
                // "PurchaseOrders::PurchaseAndTransferOrders": the grid's subtype before the kind, as OpenView reads it.
                var entity = entry.Entity.Split(new[] { "::" }, StringSplitOptions.None).Last();
                if (ScreensOut.Contains(entity))
                    continue;
                if (typeof(GridForm).Assembly.GetType("MELDADEX.Central.Manager.WinUI.Forms." + entity + "Form") != null)
                    continue;
                if (!Enum.TryParse(entity, out DataSourceKind kind))
                    unresolved.Add(entity);
                else if (Type.GetType("MELDADEX.Central.Manager.UiControllers." + kind + "GridController, MELDADEX.Central.Manager.UiControllers") == null)
                    unresolved.Add(kind + "GridController");
                else if (Type.GetType("MELDADEX.Central.Manager.WinUI.SubViewManagers." + kind + "GridSubViewManager, MELDADEX.CentralManager") == null)
                    unresolved.Add(kind + "GridSubViewManager");
            }
            Assert.Empty(unresolved);
        }
    }
}
