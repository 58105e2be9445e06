using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Models;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The store group assignment wizard, as the main window's menu opens it ("<entity>Form").
    /// </summary>
    [Collection("Central database")]
    public sealed class StoreGroupAssignTests
    {
        private readonly CentralDatabase central;

        public StoreGroupAssignTests(CentralDatabase central)
        {
            this.central = central;
        }

        /// <summary>
        /// A store group ticked, the items of a department chosen, Finish: the item and its department are in the
        /// global catalogue of the group's store, and the item has its quantities row there.
        /// </summary>
        [Fact]
        public void ItemsOfADepartmentAssignedToAStoreGroupAreInItsStoresCatalogue()
        {
            central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (53, 'Quay', 'Q53', 0)");
            var group = Convert.ToInt32(central.Scalar("INSERT INTO MELDADEX_StoreGroup (Code, Description) VALUES ('SG53', 'Quay group'); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO MELDADEX_StoreGroupStoreList (StoreGroupID, StoreID) VALUES (" + group + ", 53)");
            var departmentGuid = Guid.NewGuid();
            var itemGuid = Guid.NewGuid();
            var department = Convert.ToInt32(central.Scalar("INSERT INTO Department (Code, Name, SyncGuid) VALUES ('SGA', 'Assigned aisle', @g); SELECT SCOPE_IDENTITY()", new SqlParameter("@g", departmentGuid)));
            var item = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, SyncGuid) VALUES ('SGA-1', 'Assigned rake', " + department + ", @g); SELECT SCOPE_IDENTITY()", new SqlParameter("@g", itemGuid)));

            var wizard = new StoreGroupAssignWizardForm();
            // The wizard's refusals and its closing message are message boxes: each is answered.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != wizard && f.Visible).ToList())
                    box.Close();
            };
            try
            {
                closer.Start();
                wizard.Show();
                var tabs = (UltraTabControl)wizard.Controls.Find("tabSGWizard", true).Single();
                var next = (UltraButton)wizard.Controls.Find("btnNext", true).Single();
                var groups = ((EntityStoreGroupsUserControl)wizard.Controls.Find("_storeGroupControl", true).Single()).StoreGroups;
                CentralDatabase.PumpUntil(() => groups.Rows.Cast<UltraGridRow>().Any(r => (r.ListObject as EntityStoreGroupModel)?.ID == group));
                ((EntityStoreGroupModel)groups.Rows.Cast<UltraGridRow>().Single(r => ((EntityStoreGroupModel)r.ListObject).ID == group).ListObject).Status = 1;
                next.PerformClick();
                CentralDatabase.PumpUntil(() => tabs.SelectedTab.Index == 1);

                var entities = (UltraComboEditor)wizard.Controls.Find("cmbEntityName", true).Single();
                entities.SelectedItem = entities.Items.Cast<ValueListItem>().Single(i => ((Tuple<string, Type>)i.ListObject).Item1 == "Item");
                next.PerformClick();
                CentralDatabase.PumpUntil(() => tabs.SelectedTab.Index == 2);

                // The department list is the items' default filter.
                var departments = (UltraListView)wizard.Controls.Find("_listOfFiltersBoxPage3", true).Single();
                CentralDatabase.PumpUntil(() => departments.Items.Any(i => i.Key == department.ToString()));
                departments.Items.Single(i => i.Key == department.ToString()).CheckState = CheckState.Checked;
                next.PerformClick();
                var result = (UltraGrid)wizard.Controls.Find("grdResult", true).Single();
                CentralDatabase.PumpUntil(() => result.Rows.Count == 1);

                next.PerformClick();
                CentralDatabase.PumpUntil(() => !wizard.Visible);
            }
            finally
            {
                closer.Dispose();
                wizard.Dispose();
            }

            Assert.Equal(1L, Convert.ToInt64(central.Scalar("SELECT COUNT(*) FROM GlobalCatalog WHERE StoreId = 53 AND TableName = 'Item' AND IsActive = 1 AND SyncGuid = @g", new SqlParameter("@g", itemGuid))));
            Assert.Equal(1L, Convert.ToInt64(central.Scalar("SELECT COUNT(*) FROM GlobalCatalog WHERE StoreId = 53 AND TableName = 'Department' AND SyncGuid = @g", new SqlParameter("@g", departmentGuid))));
            Assert.Equal(1L, Convert.ToInt64(central.Scalar("SELECT COUNT(*) FROM ItemDynamic WHERE StoreID = 53 AND ItemID = " + item)));
        }
    }
}
