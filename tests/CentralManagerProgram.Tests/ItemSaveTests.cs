using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The item cards' saves, each card opened from the items grid as a user opens it.
    /// </summary>
    [Collection("Central database")]
    public sealed class ItemSaveTests
    {
        private readonly CentralDatabase central;

        public ItemSaveTests(CentralDatabase central)
        {
            this.central = central;
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts, NextNumber) VALUES (1, 3, '1;1')");
        }

        /// <summary>
        /// The items grid's "New" (a standard item), its code and description typed into the
        /// standard card, saved with "Save and Close": the item is in the database.
        /// </summary>
        [Fact]
        public void NewStandardItemSavedFromItsCardIsInTheDatabase()
        {
            var grid = new GridForm(DataSourceKind.Items);
            var saved = false;
            var listed = false;
            var closed = OnEachTick(grid, () =>
            {
                var chooser = Application.OpenForms.OfType<ItemTypeForm>().FirstOrDefault();
                var card = Application.OpenForms.OfType<StandardItemDetailForm>().FirstOrDefault();
                if (chooser != null && chooser.Visible)
                    ((Button)chooser.Controls.Find("btnOk", true)[0]).PerformClick();
                else if (card != null && card.Visible && !saved && SaveAndClose(card) != null && OpenPurchaseTab(card))
                {
                    Type(card, "txtItemlookupcode", "GARDEN-HOSE");
                    Type(card, "txtDescription", "Garden hose");
                    saved = true;
                    card.BeginInvoke((Action)SaveAndClose(card).PerformClick);
                }
            }, () =>
            {
                var list = (UltraGrid)grid.Controls.Find("listGrid", true)[0];
                CentralDatabase.PumpUntil(() => list.DataSource != null);
                ItemsTests.Click(grid, AppResource.LBL_NEW);
                listed = list.Rows.Cast<UltraGridRow>().Any(r => r.Cells.Any(c => "GARDEN-HOSE".Equals(c.Value)));
            });

            Assert.True(saved);
            Assert.True(closed, "the card closes itself after its save");
            Assert.True(listed, "the grid lists the saved item");
            Assert.Equal("Garden hose", central.Scalar("SELECT Description FROM Item WHERE ItemLookupCode = 'GARDEN-HOSE'"));
        }

        /// <summary>
        /// An item listed in the items grid, double-clicked, its description changed in the standard
        /// card and saved with "Save and Close": the card closes and the item is changed in the database.
        /// </summary>
        [Fact]
        public void ExistingItemDoubleClickedInTheGridIsChangedAndSaved()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, SyncGuid) VALUES ('WATER-CAN', 'Watering can', 0, '0d6f3c2a-8e41-4b7f-a5c9-2e7d1b9f4a63')");
            var grid = new GridForm(DataSourceKind.Items);
            var typed = false;
            var closed = OnEachTick(grid, () =>
            {
                var card = Application.OpenForms.OfType<StandardItemDetailForm>().FirstOrDefault();
                if (card == null || !card.Visible || !OpenPurchaseTab(card))
                    return;
                if (!typed && card.Controls.Find("txtDescription", true)[0].Text == "Watering can")
                {
                    Type(card, "txtDescription", "Watering can, 10 l");
                    typed = true;
                }
                else if (typed && SaveAndClose(card) is ToolStripItem save)
                {
                    typed = false;
                    card.BeginInvoke((Action)save.PerformClick);
                }
            }, () => DoubleClickItem(grid, "WATER-CAN"));

            Assert.True(closed, "the card closes itself after its save");
            Assert.Equal("Watering can, 10 l", central.Scalar("SELECT Description FROM Item WHERE ItemLookupCode = 'WATER-CAN'"));
        }

        /// <summary>
        /// The items grid's "New" (a matrix item), its code, description and one dimension typed into the
        /// matrix card, its components made with "Create components", saved with "Save and Close": the
        /// matrix item and its component item are in the database.
        /// </summary>
        [Fact]
        public void NewMatrixItemWithItsComponentsSavedFromItsCardIsInTheDatabase()
        {
            SaveNewMatrixItem("RAIN-COAT", "Rain coat", card => true);

            Assert.Equal((int)ClassType.MatrixItem, Convert.ToInt32(central.Scalar("SELECT ClassType FROM ItemClass WHERE ItemLookupCode = 'RAIN-COAT'")));
            // its one component: the code and description parts the create-components dialog's combos chose
            Assert.Equal("RAIN-COATRD|Rain coat Red", central.Scalar("SELECT i.ItemLookupCode + '|' + i.Description FROM ItemClassComponent c JOIN ItemClass k ON k.ID = c.ItemClassID JOIN Item i ON i.ID = c.ItemID WHERE k.ItemLookupCode = 'RAIN-COAT' AND c.Detail1 = 'Red'"));
        }

        /// <summary>
        /// A dimension value renamed in the matrix card's dimension grid after its components were made:
        /// the component takes the new name, and is saved under it.
        /// </summary>
        [Fact]
        public void DimensionValueRenamedInTheMatrixCardRenamesItsComponent()
        {
            string shown = null;
            var renamed = false;
            SaveNewMatrixItem("SUN-HAT", "Sun hat", card =>
            {
                if (renamed)
                {
                    shown = Convert.ToString(ItemsTests.Find<UltraGrid>(card, "grdCompItem").Rows[0].Cells["Dimension1"].Value);
                    return true;
                }
                if (!card.Enabled)
                    return false;
                // the value "Red" typed over in the dimension grid: its cell entered for editing, then changed
                var colour = All(card).OfType<DimensionControl>().Single(d => 1.Equals(d.Tag));
                var row = colour.Grid.Rows.Cast<UltraGridRow>().Single(r => "Red".Equals(r.Cells["Attribute"].Value));
                colour.Grid.ActiveRow = row;
                colour.Grid.ActiveCell = row.Cells["Attribute"];
                var values = All(colour).OfType<DataGridView>().Single();
                values.BeginEdit(false);
                values.CurrentCell.Value = "Crimson";
                values.EndEdit();
                renamed = true;
                return false;
            });

            Assert.Equal("Crimson", shown);
            Assert.Equal("Crimson", central.Scalar("SELECT c.Detail1 FROM ItemClassComponent c JOIN ItemClass k ON k.ID = c.ItemClassID WHERE k.ItemLookupCode = 'SUN-HAT'"));
        }

        /// <summary>
        /// The matrix card's dimension Colour (Red, RD) kept with its "save" button under the name typed into
        /// the dimension set name dialog: the set and its attribute are in the database.
        /// </summary>
        [Fact]
        public void DimensionSavedFromTheMatrixCardIsADimensionSet()
        {
            var step = 0;
            SaveNewMatrixItem("BEACH-HAT", "Beach hat", card =>
            {
                var dialog = Application.OpenForms.OfType<DimensionSetNameForm>().FirstOrDefault(f => f.Visible);
                if (step == 0 && card.Enabled)
                {
                    step = 1;
                    ClickDimensionButton(card, 1, "save");
                }
                else if (step == 1 && dialog != null)
                {
                    step = 2;
                    ItemsTests.Find<Control>(dialog, "txtDimSetName").Text = "Basic colours";
                    dialog.BeginInvoke((Action)ItemsTests.Find<UltraButton>(dialog, "btnOk").PerformClick);
                }
                return step == 2 && dialog == null;
            });

            Assert.Equal("Colour", central.Scalar("SELECT Description FROM Dimension WHERE DimensionName = 'Basic colours'"));
            Assert.Equal("RD", central.Scalar("SELECT a.Code FROM DimensionAttribute a JOIN Dimension d ON d.ID = a.DimensionId WHERE d.DimensionName = 'Basic colours' AND a.Attribute = 'Red'"));
        }

        /// <summary>
        /// A dimension set made with "New" in the dimension set list that the matrix card's second dimension
        /// opens with its lookup (set Sizes, dimension Size, attribute Small (S)), kept with "Save and Close":
        /// the set and its attribute are in the database, and the list shows the set.
        /// </summary>
        [Fact]
        public void DimensionSetMadeFromTheMatrixCardsLookupIsInTheDatabase()
        {
            var step = 0;
            SaveNewMatrixItem("BEACH-TOWEL", "Beach towel", card =>
            {
                var list = Application.OpenForms.OfType<DimensionSetListForm>().FirstOrDefault(f => f.Visible);
                var set = Application.OpenForms.OfType<DimensionSetForm>().FirstOrDefault(f => f.Visible);
                var tools = All((Form)set ?? (Form)list ?? card).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).Where(i => i.Enabled && i.Visible);
                if (step == 0 && card.Enabled)
                {
                    step = 1;
                    ClickDimensionButton(card, 2, "lookup");
                }
                else if (step == 1 && list != null && tools.FirstOrDefault(i => i.Text == AppResource.LBL_NEW) is ToolStripItem add)
                {
                    step = 2;
                    list.BeginInvoke((Action)add.PerformClick);
                }
                else if (step == 2 && set != null && ItemsTests.Find<UltraGrid>(set, "grdAttribute").DataSource != null)
                {
                    step = 3;
                    ItemsTests.Find<Control>(set, "txtSet").Text = "Sizes";
                    ItemsTests.Find<Control>(set, "txtDimension").Text = "Size";
                    // typed into the attribute grid's add row (the last row of the view)
                    var values = All(ItemsTests.Find<UltraGrid>(set, "grdAttribute")).OfType<DataGridView>().Single();
                    var added = values.RowCount - 1;
                    values.Rows[added].Cells["Attribute"].Value = "Small";
                    values.Rows[added].Cells["Code"].Value = "S";
                    set.BeginInvoke((Action)tools.First(i => i.Text == AppResource.TOOL_BTN_SAVE1).PerformClick);
                }
                else if (step == 3 && set == null && list != null && All(list).OfType<UltraGrid>().Single().Rows.Any(r => r.Cells.Cast<UltraGridCell>().Any(c => "Sizes".Equals(c.Value))))
                {
                    step = 4;
                    list.BeginInvoke((Action)All(list).OfType<UltraButton>().Single(b => b.Name == "cmdCancel" && b.Visible).PerformClick);
                }
                return step == 4 && list == null;
            });

            Assert.Equal("Size", central.Scalar("SELECT Description FROM Dimension WHERE DimensionName = 'Sizes'"));
            Assert.Equal("S", central.Scalar("SELECT a.Code FROM DimensionAttribute a JOIN Dimension d ON d.ID = a.DimensionId WHERE d.DimensionName = 'Sizes' AND a.Attribute = 'Small'"));
        }

        /// <summary>
        /// The items grid's "New" (a matrix item), its code and description and the value Red (RD) of the
        /// dimension Colour typed into the matrix card, its components made with "Create components"; then
        /// <paramref name="made"/> on the card each tick until it answers true, and "Save and Close".
        /// </summary>
        private void SaveNewMatrixItem(string code, string description, Func<MatrixItemDetailForm, bool> made)
        {
            var grid = new GridForm(DataSourceKind.Items);
            var step = 0;
            var closed = OnEachTick(grid, () =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != grid).ToList();
                var chooser = open.OfType<ItemTypeForm>().FirstOrDefault();
                var card = open.OfType<MatrixItemDetailForm>().FirstOrDefault();
                var components = open.OfType<CreateComponentsForm>().FirstOrDefault();
                open.Where(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER).ToList().ForEach(f => f.DialogResult = DialogResult.Yes);
                if (chooser != null)
                {
                    var list = ItemsTests.Find<UltraListView>(chooser, "lstItemType");
                    list.SelectedItems.Clear();
                    list.SelectedItems.Add(list.Items.Cast<UltraListViewItem>().Single(i => i.Key == ((int)ItemType.Matrix).ToString()));
                    ItemsTests.Find<UltraButton>(chooser, "btnOk").PerformClick();
                }
                else if (components != null && step == 2)
                {
                    step = 3;
                    components.BeginInvoke((Action)ItemsTests.Find<UltraButton>(components, "btnOk").PerformClick);
                }
                else if (card != null && step == 0 && card.Text.EndsWith("NEW") && SaveAndClose(card) != null)
                {
                    step = 1;
                    ItemsTests.Find<Control>(card, "txtLookupCode").Text = code;
                    ItemsTests.Find<Control>(card, "txtDescription").Text = description;
                    ItemsTests.Find<UltraTabControl>(card, "tabMatrix").Tabs["CompItem"].Selected = true;
                }
                else if (card != null && step == 1 && ItemsTests.Find<UltraTabControl>(card, "tabMatrix") is var tabs && tabs.Enabled && tabs.SelectedTab.Key == "CompItem")
                {
                    step = 2;
                    var colour = All(card).OfType<DimensionControl>().Single(d => 1.Equals(d.Tag));
                    colour.DimensionText = "Colour";
                    // typed into the dimension grid's add row (the last row of the view)
                    var values = All(colour).OfType<DataGridView>().Single();
                    var added = values.RowCount - 1;
                    values.Rows[added].Cells["Attribute"].Value = "Red";
                    values.Rows[added].Cells["Code"].Value = "RD";
                    card.BeginInvoke((Action)ItemsTests.Find<UltraButton>(card, "btnCreateComp").PerformClick);
                }
                else if (card != null && step == 3 && ItemsTests.Find<UltraGrid>(card, "grdCompItem").Rows.Count > 0 && made(card) && SaveAndClose(card) is ToolStripItem save)
                {
                    step = 4;
                    card.BeginInvoke((Action)save.PerformClick);
                }
            }, () =>
            {
                CentralDatabase.PumpUntil(() => ((UltraGrid)grid.Controls.Find("listGrid", true)[0]).DataSource != null);
                ItemsTests.Click(grid, AppResource.LBL_NEW);
            });

            Assert.Equal(4, step);
            Assert.True(closed, "the card closes itself after its save");
        }

        /// <summary>Clicks the button ("save", "lookup") of the matrix card's dimension box, once the tick has returned.</summary>
        private static void ClickDimensionButton(Form card, int dimension, string button)
        {
            var editor = ItemsTests.Find<UltraTextEditor>(All(card).OfType<DimensionControl>().Single(d => dimension.Equals(d.Tag)), "txtDimension");
            card.BeginInvoke((Action)(() => editor.PerformEditorButtonClick(editor.ButtonsRight[button + dimension])));
        }

        /// <summary>
        /// The create-components dialog as the matrix card's "Create components" opens it, the code
        /// part typed into its lookup box instead of picked from the list: OK makes the component.
        /// </summary>
        [Fact]
        public void ComponentIsMadeWithACodePartTypedIntoTheCreateComponentsDialog()
        {
            var attributes = new DataSet();
            attributes.Tables.Add();
            foreach (var column in new[] { "ID", "Attribute", "Code" })
                attributes.Tables[0].Columns.Add(column);
            attributes.Tables[0].Rows.Add(null, "Red", "RD");
            var colour = new DimensionControl("MATRIX") { DimensionText = "Colour", DimensionAttributes = attributes };
            var dialog = new CreateComponentsForm(new CreateComponentsDetailContext
            {
                Dimensions = new IDimensionData[] { colour, new DimensionControl("MATRIX"), new DimensionControl("MATRIX") },
                ItemLookupCode = "RAIN-BOOT",
                Description = "Rain boot"
            });
            dialog.Show();
            // typed over the chosen entry, as the editable box lets a user do: the choice is gone
            var lookup = ItemsTests.Find<UltraComboEditor>(dialog, "cmbLookup1");
            lookup.SelectedIndex = -1;
            lookup.Text = "RD";

            ItemsTests.Find<UltraButton>(dialog, "btnOk").PerformClick();

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal("Rain boot Red", dialog.getComponents.Tables[0].Rows.Cast<DataRow>().Single()["Description"]);
            dialog.Dispose();
        }

        /// <summary>
        /// An item double-clicked in the items grid, its description changed, an alias added beside the one
        /// it has on the standard card's alias tab ("New", the alias dialog's OK), saved with "Save and Close":
        /// the alias and the description are in the database.
        /// </summary>
        [Fact]
        public void AliasAddedOnTheItemsAliasTabIsSaved()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, SyncGuid) VALUES ('RAKE-12', 'Rake, 12 teeth', 0, '5b0c8e7d-2f14-4c9a-b6e3-8d1a7f2c9e40')");
            central.Scalar("INSERT INTO Alias (ItemID, Alias) SELECT ID, 'RAKE-TWELVE' FROM Item WHERE ItemLookupCode = 'RAKE-12'");
            var grid = new GridForm(DataSourceKind.Items);
            var step = 0;
            var closed = OnEachTick(grid, () =>
            {
                var card = Application.OpenForms.OfType<StandardItemDetailForm>().FirstOrDefault();
                var dialog = Application.OpenForms.OfType<NewAliasForm>().FirstOrDefault();
                if (card == null || !card.Visible)
                    return;
                var tabs = ItemsTests.Find<UltraTabControl>(card, "tabItem");
                if (step == 0 && card.Controls.Find("txtDescription", true)[0].Text == "Rake, 12 teeth" && OpenPurchaseTab(card))
                {
                    step = 1;
                    Type(card, "txtDescription", "Rake, 14 teeth");
                    tabs.SelectedTab = tabs.Tabs["Aliases"];
                }
                else if (step == 1 && tabs.SelectedTab.Key == "Aliases" && card.Enabled)
                {
                    step = 2;
                    card.BeginInvoke((Action)(() => ItemsTests.Click(card, AppResource.LBL_NEW)));
                }
                else if (step == 2 && dialog != null && dialog.Visible)
                {
                    step = 3;
                    dialog.Controls.Find("txtAlias", true)[0].Text = "4006381333931";
                    dialog.BeginInvoke((Action)ItemsTests.Find<UltraButton>(dialog, "btnOk").PerformClick);
                }
                else if (step == 3 && dialog == null && SaveAndClose(card) is ToolStripItem save)
                {
                    step = 4;
                    tabs.SelectedTab = tabs.Tabs["Purchase"];
                    card.BeginInvoke((Action)save.PerformClick);
                }
            }, () => DoubleClickItem(grid, "RAKE-12"));

            Assert.Equal(4, step);
            Assert.True(closed, "the card closes itself after its save");
            Assert.Equal("RAKE-12", central.Scalar("SELECT i.ItemLookupCode FROM Alias a JOIN Item i ON i.ID = a.ItemID WHERE a.Alias = '4006381333931'"));
            Assert.Equal("Rake, 14 teeth", central.Scalar("SELECT Description FROM Item WHERE ItemLookupCode = 'RAKE-12'"));
        }

        /// <summary>
        /// Another item's lookup code typed as an alias in the alias dialog is refused: a message, the
        /// dialog stays open, no alias is written.
        /// </summary>
        [Fact]
        public void AnotherItemsCodeIsRefusedAsAlias()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, SyncGuid) VALUES ('HOE-1', 'Hoe', 0, '8e2d4c61-7a3b-4f05-9c18-3b6e5a0d2f71')");
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, SyncGuid) VALUES ('HOE-2', 'Hoe, long', 0, '1f7a9b3c-5d2e-4a68-8b04-6c3d2e1f0a95')");
            var grid = new GridForm(DataSourceKind.Items);
            var step = 0;
            var closed = OnEachTick(grid, () =>
            {
                var card = Application.OpenForms.OfType<StandardItemDetailForm>().FirstOrDefault();
                var dialog = Application.OpenForms.OfType<NewAliasForm>().FirstOrDefault();
                var message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == CentralResource.LBL_CENTRAL_OPR_MANAGER);
                if (card == null || !card.Visible)
                    return;
                var tabs = ItemsTests.Find<UltraTabControl>(card, "tabItem");
                if (step == 0 && card.Controls.Find("txtDescription", true)[0].Text == "Hoe" && OpenPurchaseTab(card))
                {
                    step = 1;
                    tabs.SelectedTab = tabs.Tabs["Aliases"];
                }
                else if (step == 1 && tabs.SelectedTab.Key == "Aliases" && card.Enabled)
                {
                    step = 2;
                    card.BeginInvoke((Action)(() => ItemsTests.Click(card, AppResource.LBL_NEW)));
                }
                else if (step == 2 && dialog != null && dialog.Visible)
                {
                    step = 3;
                    dialog.Controls.Find("txtAlias", true)[0].Text = "HOE-2";
                    dialog.BeginInvoke((Action)ItemsTests.Find<UltraButton>(dialog, "btnOk").PerformClick);
                }
                else if (step == 3 && message != null && message.Visible)
                {
                    step = 4;
                    message.DialogResult = DialogResult.OK;
                }
                else if (step == 4 && message == null && dialog != null && dialog.Visible)
                {
                    step = 5;
                    dialog.BeginInvoke((Action)ItemsTests.Find<UltraButton>(dialog, "btnCancel").PerformClick);
                }
                else if (step == 5 && dialog == null)
                {
                    step = 6;
                    card.BeginInvoke((Action)card.Close);
                }
            }, () => DoubleClickItem(grid, "HOE-1"));

            Assert.Equal(6, step);
            Assert.True(closed);
            Assert.Equal(0, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM Alias WHERE Alias = 'HOE-2'")));
        }

        /// <summary>
        /// Another item's lookup code typed over an alias in the alias tab's grid is refused: a message,
        /// the alias keeps its text, and the card's save keeps the alias as it was.
        /// </summary>
        [Fact]
        public void AnotherItemsCodeTypedOverAnAliasInTheGridIsRefused()
        {
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, SyncGuid) VALUES ('TROWEL-1', 'Trowel', 0, '6a1d3f8e-2b47-4c90-8e15-9f3b7c2d4a68')");
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, SyncGuid) VALUES ('TROWEL-2', 'Trowel, wide', 0, '2e8b5c1a-7f36-4d29-b0a4-5c7e9d3f1b82')");
            central.Scalar("INSERT INTO Alias (ItemID, Alias) SELECT ID, 'TROWEL-ONE' FROM Item WHERE ItemLookupCode = 'TROWEL-1'");
            var grid = new GridForm(DataSourceKind.Items);
            var step = 0;
            var closed = OnEachTick(grid, () =>
            {
                var card = Application.OpenForms.OfType<StandardItemDetailForm>().FirstOrDefault();
                var message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (card == null || !card.Visible)
                    return;
                var tabs = ItemsTests.Find<UltraTabControl>(card, "tabItem");
                var aliases = ItemsTests.Find<UltraGrid>(card, "grdAlias");
                if (step == 0 && card.Controls.Find("txtDescription", true)[0].Text == "Trowel" && OpenPurchaseTab(card))
                {
                    step = 1;
                    Type(card, "txtDescription", "Trowel, narrow");
                    tabs.SelectedTab = tabs.Tabs["Aliases"];
                }
                else if (step == 1 && tabs.SelectedTab.Key == "Aliases" && card.Enabled && aliases.Rows.Cast<UltraGridRow>().FirstOrDefault(r => "TROWEL-ONE".Equals(r.Cells["Alias"].Value)) is UltraGridRow row)
                {
                    step = 2;
                    aliases.ActiveRow = row;
                    aliases.ActiveCell = row.Cells["Alias"];
                    row.Cells["Alias"].Value = "TROWEL-2";
                }
                else if (step == 2 && message != null && message.Visible)
                {
                    step = 3;
                    message.DialogResult = DialogResult.OK;
                }
                else if (step == 3 && message == null && SaveAndClose(card) is ToolStripItem save)
                {
                    step = 4;
                    tabs.SelectedTab = tabs.Tabs["Purchase"];
                    card.BeginInvoke((Action)save.PerformClick);
                }
            }, () => DoubleClickItem(grid, "TROWEL-1"));

            Assert.Equal(4, step);
            Assert.True(closed, "the card closes itself after its save");
            Assert.Equal("TROWEL-ONE", central.Scalar("SELECT a.Alias FROM Alias a JOIN Item i ON i.ID = a.ItemID WHERE i.ItemLookupCode = 'TROWEL-1'"));
        }

        /// <summary>
        /// An item of a store group with a store, double-clicked in the items grid, its price in that store
        /// typed on the standard card's store prices tab, saved with "Save and Close": the store's
        /// <c>ItemDynamic</c> row holds the price.
        /// </summary>
        [Fact]
        public void StorePriceTypedOnTheStorePricesTabIsSaved()
        {
            central.Scalar("INSERT INTO Store (ID, Name, StoreCode, Inactive) VALUES (47, 'Lock', 'L47', 0)");
            var group = central.Scalar("INSERT INTO MELDADEX_StoreGroup (Code, Description) VALUES ('SG47', 'Lock group'); SELECT SCOPE_IDENTITY()");
            central.Scalar("INSERT INTO MELDADEX_StoreGroupStoreList (StoreGroupID, StoreID) VALUES (" + group + ", 47)");
            central.Scalar("INSERT INTO Item (ItemLookupCode, Description, ItemType, Price, SyncGuid) VALUES ('SPADE-1', 'Spade', 0, 12, '3c9e1a7b-6d24-4f8e-a1b5-7e2c4d9f0b36')");
            central.Scalar("INSERT INTO GlobalCatalog (SyncGuid, StoreId, TableName) VALUES ('3c9e1a7b-6d24-4f8e-a1b5-7e2c4d9f0b36', 47, 'Item')");
            var grid = new GridForm(DataSourceKind.Items);
            var step = 0;
            var closed = OnEachTick(grid, () =>
            {
                var card = Application.OpenForms.OfType<StandardItemDetailForm>().FirstOrDefault();
                if (card == null || !card.Visible)
                    return;
                var tabs = ItemsTests.Find<UltraTabControl>(card, "tabItem");
                var prices = ItemsTests.Find<UltraGrid>(card, "grdStorePrices");
                if (step == 0 && card.Controls.Find("txtDescription", true)[0].Text == "Spade" && OpenPurchaseTab(card))
                {
                    step = 1;
                    tabs.SelectedTab = tabs.Tabs["StorePrices"];
                }
                else if (step == 1 && prices.Rows.Cast<UltraGridRow>().FirstOrDefault(r => 47.Equals(r.Cells["StoreID"].Value)) is UltraGridRow row)
                {
                    step = 2;
                    prices.ActiveCell = row.Cells["Price"];
                    row.Cells["Price"].Value = 9.5m;
                }
                else if (step == 2 && SaveAndClose(card) is ToolStripItem save)
                {
                    step = 3;
                    tabs.SelectedTab = tabs.Tabs["Purchase"];
                    card.BeginInvoke((Action)save.PerformClick);
                }
            }, () => DoubleClickItem(grid, "SPADE-1"));

            Assert.Equal(3, step);
            Assert.True(closed, "the card closes itself after its save");
            Assert.Equal(9.5m, Convert.ToDecimal(central.Scalar("SELECT d.Price FROM ItemDynamic d JOIN Item i ON i.ID = d.ItemID WHERE i.ItemLookupCode = 'SPADE-1' AND d.StoreID = 47")));
        }

        /// <summary>Waits for the item's row in the items grid window and double-clicks it (its card opens modally).</summary>
        private static void DoubleClickItem(Form grid, string code)
        {
            var list = (UltraGrid)grid.Controls.Find("listGrid", true)[0];
            UltraGridRow row = null;
            CentralDatabase.PumpUntil(() => (row = list.Rows.Cast<UltraGridRow>().FirstOrDefault(r => r.Cells.Any(c => code.Equals(c.Value)))) != null);
            list.ActiveRow = row;
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(All(list).OfType<DataGridView>().Single(), new object[] { new DataGridViewCellEventArgs(0, list.Rows.IndexOf(row)) });
        }

        /// <summary>
        /// Runs the action (which opens modal cards) with the step on a timer; a form still open
        /// after 60 s is disposed, so that the test fails instead of waiting. Tells whether the action ended before that.
        /// </summary>
        private static bool OnEachTick(Form window, Action step, Action action)
        {
            var deadline = DateTime.Now.AddSeconds(60);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (DateTime.Now < deadline)
                    step();
                else
                    Application.OpenForms.Cast<Form>().Where(f => f != window).ToList().ForEach(f => { f.AutoValidate = AutoValidate.Disable; f.Dispose(); });
            };
            try
            {
                timer.Start();
                window.Show();
                action();
                return DateTime.Now < deadline;
            }
            finally
            {
                timer.Dispose();
                window.Dispose();
            }
        }

        /// <summary>
        /// Shows the card's purchase tab (once its load has ended) and tells when the tab's load has ended (the
        /// controller marks it loaded after its units of measure, suppliers and purchase record). Mono's
        /// close validates every field (.NET validates none on a modal dialog's close), the units
        /// of measure too, which need the purchase tab loaded.
        /// </summary>
        internal static bool OpenPurchaseTab(Form card)
        {
            var tabs = ItemsTests.Find<UltraTabControl>(card, "tabItem");
            if (tabs.SelectedTab.Key != "Purchase")
                tabs.SelectedTab = tabs.Tabs["Purchase"];
            const BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
            var manager = card.GetType().GetProperty("ViewManager", own).GetValue(card);
            var controller = manager.GetType().GetField("_controller", own).GetValue(manager);
            return ((List<string>)controller.GetType().GetField("_loadedTabs", own).GetValue(controller)).Contains("Purchase");
        }

        private static ToolStripItem SaveAndClose(Form card)
        {
            return All(card).OfType<ToolStrip>().Where(t => t.Enabled).SelectMany(t => t.Items.OfType<ToolStripItem>())
                .FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
        }

        /// <summary>Types the text into the card's box as a user does (the card counts a change only in a box the user has entered).</summary>
        private static void Type(Form card, string box, string text)
        {
            var editor = card.Controls.Find(box, true)[0];
            typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
            editor.Text = text;
        }

        private static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }
    }
}
