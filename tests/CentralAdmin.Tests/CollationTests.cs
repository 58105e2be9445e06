using System.IO;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.WinUI.Views;
using Xunit;

namespace CentralAdmin.Tests
{
    /// <summary>
    /// The collation change (the main window's CHANGE_COLL item and its card, frmCollationCard),
    /// on a head office database of its own.
    /// </summary>
    [Collection("admin")]
    public class CollationTests
    {
        private readonly AdminFixture _fixture;

        public CollationTests(AdminFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void TheDatabaseTakesTheNewCollationWithItsKeysPutBack()
        {
            string database = AdminFixture.NewDatabase("AdminCollation");
            string cs = AdminFixture.Server + "Initial Catalog=" + database + ";";
            AdminFixture.RunScript(cs, File.ReadAllText(Path.Combine(_fixture.Folder, "MELDADEXCentral.sql")));
            AdminFixture.Execute(cs, "INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (1, 'Main street', 'S1', 0)");
            using (var dialogs = new Dialogs())
            using (var window = new AdminWindow())
            {
                window.Connect(dialogs, database);
                dialogs.On<frmCollationCard>(card =>
                {
                    Assert.Equal("SQL_Latin1_General_CP1_CI_AS", AdminFixture.Field<UltraComboEditor>(card, "cmbNewCollation").Value);
                    AdminFixture.Field<UltraComboEditor>(card, "cmbNewCollation").Value = "Latin1_General_CI_AS";
                    var tools = AdminFixture.Field<UltraToolbarsManager>(card, "ultraToolbarsManager1");
                    AdminFixture.Call(card, "ultraToolbarsManager1_ToolClick", tools, new ToolClickEventArgs(tools.Tools["Save And Close"], null));
                    // The confirmation, then the change's end.
                    AdminFixture.Pump(() => dialogs.Messages.Count == 2, 120);
                    card.Close();
                });
                window.Item("CHANGE_COLL");
                dialogs.Check();
                Assert.Equal(string.Format(AppResource.COLLATION_COMPLETE_MSG, "Latin1_General_CI_AS"), dialogs.Messages[1]);
            }
            Assert.Equal("Latin1_General_CI_AS", AdminFixture.Scalar(cs, "SELECT DatabasePropertyEx('" + database + "', 'Collation')"));
            // The keys the scripts kept while the columns changed are all back (none left kept), the
            // store's among them, and the rows are as they were.
            Assert.Equal(0, AdminFixture.Scalar(cs, "SELECT COUNT(*) FROM CollationKeys"));
            Assert.Equal(1, AdminFixture.Scalar(cs, "SELECT COUNT(*) FROM sys.objects WHERE type = 'PK' AND parent_object_id = OBJECT_ID('Store')"));
            Assert.Equal("Main street", AdminFixture.Scalar(cs, "SELECT Name FROM Store WHERE ID = 1"));
        }
    }
}
