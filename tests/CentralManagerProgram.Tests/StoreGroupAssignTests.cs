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
            var departmentGuid = Guid.NewGuid();
            var itemGuid = Guid.NewGuid();
            var department = Convert.ToInt32(central.Scalar("INSERT INTO Department (Code, Name, SyncGuid) VALUES ('SGA', 'Assigned aisle', @g); SELECT SCOPE_IDENTITY()", new SqlParameter("@g", departmentGuid)));
            var item = Convert.ToInt32(central.Scalar("INSERT INTO Item (ItemLookupCode, Description, DepartmentID, SyncGuid) VALUES ('SGA-1', 'Assigned rake', " + department + ", @g); SELECT SCOPE_IDENTITY()", new SqlParameter("@g", itemGuid)));

            Assign(53, "Item", itemGuid, (wizard, next) =>
            {
                // The department list is the items' default filter.
                var departments = (UltraListView)wizard.Controls.Find("_listOfFiltersBoxPage3", true).Single();
                CentralDatabase.PumpUntil(() => departments.Items.Any(i => i.Key == department.ToString()));
                departments.Items.Single(i => i.Key == department.ToString()).CheckState = CheckState.Checked;
            });

            Assert.Equal(1L, Catalogued(53, "Item", itemGuid));
            Assert.Equal(1L, Catalogued(53, "Department", departmentGuid));
            Assert.Equal(1L, Convert.ToInt64(central.Scalar("SELECT COUNT(*) FROM ItemDynamic WHERE StoreID = 53 AND ItemID = " + item)));
        }

        /// <summary>
        /// Another entity than items is chosen through the advanced filter: without a condition the filter page
        /// refuses to move on; with one, the suppliers it names are in the store's global catalogue.
        /// </summary>
        [Fact]
        public void ASupplierNeedsAFilterConditionAndIsThenInTheStoresCatalogue()
        {
            var supplierGuid = Guid.NewGuid();
            central.Scalar("INSERT INTO Supplier (Code, SupplierName, SyncGuid) VALUES ('SGS-1', 'Assigned supplies', @g)", new SqlParameter("@g", supplierGuid));

            Assign(54, "Supplier", supplierGuid, (wizard, next) =>
            {
                var refused = boxes;
                next.PerformClick();
                CentralDatabase.PumpUntil(() => boxes == refused + 1);
                Assert.Equal(2, ((UltraTabControl)wizard.Controls.Find("tabSGWizard", true).Single()).SelectedTab.Index);

                // A condition on the supplier's currency (its list starts at "none", which this supplier has).
                ((UltraComboEditor)wizard.Controls.Find("cmbField", true).Single()).Value = "CurrencyID";
                ((Button)wizard.Controls.Find("cmdAdd", true).Single()).PerformClick();
            });

            Assert.Equal(1L, Catalogued(54, "Supplier", supplierGuid));
        }

        /// <summary>
        /// A text column's condition (the item tax's code) takes the typed value: the item taxes whose code starts
        /// with it are listed and assigned.
        /// </summary>
        [Fact]
        public void AnItemTaxChosenByItsCodeIsInTheStoresCatalogue()
        {
            var itemTaxGuid = Guid.NewGuid();
            central.Scalar("INSERT INTO ItemTax (Code, Description, SyncGuid) VALUES ('SGT-1', 'Assigned tax', @g)", new SqlParameter("@g", itemTaxGuid));

            Assign(55, "ItemTax", itemTaxGuid, (wizard, next) =>
            {
                ((UltraComboEditor)wizard.Controls.Find("cmbField", true).Single()).Value = "Code";
                ((UltraTextEditor)wizard.Controls.Find("valFilterText1", true).Single()).Text = "SGT";
                ((Button)wizard.Controls.Find("cmdAdd", true).Single()).PerformClick();
            });

            Assert.Equal(1L, Catalogued(55, "ItemTax", itemTaxGuid));
        }

        private int boxes;

        /// <summary>
        /// Opens the wizard, ticks a new store group holding the store, picks the entity, lets <paramref name="filter"/>
        /// fill the filter page, and finishes with the record <paramref name="syncGuid"/> ticked in the result page.
        /// </summary>
        private void Assign(int store, string entity, Guid syncGuid, Action<Form, UltraButton> filter)
        {
            central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (" + store + ", 'Quay', 'Q" + store + "', 0)");
            var group = Convert.ToInt32(central.Scalar("INSERT INTO MELDADEX_StoreGroup (Code, Description) VALUES ('SG" + store + "', 'Quay group'); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO MELDADEX_StoreGroupStoreList (StoreGroupID, StoreID) VALUES (" + group + ", " + store + ")");

            var wizard = new StoreGroupAssignWizardForm();
            // The wizard's refusals and its closing message are message boxes: each is answered.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != wizard && f.Visible).ToList())
                {
                    boxes++;
                    box.Close();
                }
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
                entities.SelectedItem = entities.Items.Cast<ValueListItem>().Single(i => ((Tuple<string, Type>)i.ListObject).Item1 == entity);
                next.PerformClick();
                CentralDatabase.PumpUntil(() => tabs.SelectedTab.Index == 2);

                filter(wizard, next);
                next.PerformClick();
                var result = (UltraGrid)wizard.Controls.Find("grdResult", true).Single();
                CentralDatabase.PumpUntil(() => result.Rows.Count > 0);
                // Only this test's record stays ticked (other tests' records may pass the filter too).
                foreach (var row in result.Rows.Cast<UltraGridRow>().Where(r => !syncGuid.Equals(r.Cells["SyncGuid"].Value)))
                    row.Cells["SG_SG" + store].Value = false;

                next.PerformClick();
                CentralDatabase.PumpUntil(() => !wizard.Visible);
            }
            finally
            {
                closer.Dispose();
                wizard.Dispose();
            }
        }

        private long Catalogued(int store, string table, Guid syncGuid)
        {
            return Convert.ToInt64(central.Scalar("SELECT COUNT(*) FROM GlobalCatalog WHERE StoreId = " + store + " AND TableName = '" + table + "' AND IsActive = 1 AND SyncGuid = @g", new SqlParameter("@g", syncGuid)));
        }
    }
}
