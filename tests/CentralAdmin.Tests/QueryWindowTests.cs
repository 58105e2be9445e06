/*
 * Drives the admin window's new-query command end to end. It connects, opens the query child form,
 * and runs a good statement and then a failing one by calling the execute handler through
 * AdminFixture. It then checks the returned rows and the messages box.
 */
using System.Linq;
using System.Windows.Forms;
using MELDADEX.Central.Admin.WinUI.Views;
using Xunit;

namespace CentralAdmin.Tests
{
    /// <summary>
    /// The query window on the connected database.
    /// </summary>
    [Collection("admin")]
    public class QueryWindowTests
    {
        [Fact]
        public void TheQueryWindowRunsAStatementOnTheConnectedDatabase()
        {
            using (var dialogs = new Dialogs())
            using (var window = new AdminWindow())
            {
                window.Connect(dialogs);
                window.Item("DB_NEW_QUERY");
                // Single() fails the test if the menu item opened no query child or more than one.
                var query = window.Form.MdiChildren.OfType<frmNewQuery>().Single();
                Assert.Equal("frmNewQuery1", query.Name);

                AdminFixture.Field<TextBox>(query, "txtQuery").Text = "SELECT Name FROM Store WHERE ID = 2";
                AdminFixture.Call(query, "btnExecute_Click", query, System.EventArgs.Empty);
                Assert.Equal("Harbour", query.Results.Tables[0].Rows.Cast<System.Data.DataRow>().Single()["Name"]);

                // A statement on a missing table must not throw out of the handler; its error text
                // is expected in txtMessages, naming the table.
                AdminFixture.Field<TextBox>(query, "txtQuery").Text = "SELECT Name FROM NoSuchTable";
                AdminFixture.Call(query, "btnExecute_Click", query, System.EventArgs.Empty);
                Assert.Contains("NoSuchTable", AdminFixture.Field<TextBox>(query, "txtMessages").Text);
            }
        }
    }
}
