using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Core;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The item creation wizard's settings: item profiles, as the profile card saves them.
    /// </summary>
    [Collection("Central database")]
    public sealed class ItemCreationTests
    {
        private readonly CentralDatabase central;

        public ItemCreationTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void ItemProfileSavedIsInTheDatabase()
        {
            var profiles = new ItemProfile();
            profiles.InitRec();
            var profile = Fill(profiles.current, "SHIRTS", "Shirts by size");
            profile.ItemLookupCodeMask = "SH####";

            Assert.True(profiles.Save(profile));

            Assert.Equal("SH####", central.Scalar("SELECT ItemLookupCodeMask FROM MELDADEX_ICW_Profile WHERE Code = 'SHIRTS'"));
        }

        [Fact]
        public void ProfileCodeInUseByAnotherProfileIsRefused()
        {
            var profiles = new ItemProfile();
            profiles.InitRec();
            Assert.True(profiles.Save(Fill(profiles.current, "SHOES", "Shoes")));

            profiles.InitRec();
            var second = Fill(profiles.current, "SHOES", "Shoes again");

            Assert.Throws<ValidationException>(() => profiles.Save(second));
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM MELDADEX_ICW_Profile WHERE Code = @Code", new SqlParameter("@Code", "SHOES"))));
        }

        [Fact]
        public async Task ItemInTheWizardBatchIsCreatedWhenTheBatchIsCommitted()
        {
            SetNumberSettings();
            central.Scalar("INSERT INTO MELDADEX_ICW_Item (ID, ItemLookupCode, Description, Price) VALUES (-1, 'ICW-1', 'Wizard shirt', 12.5)");

            // The wizard's list commits its batch with its Commit button, through this controller.
            await ServiceFactory.Default.Resolve<ItemCreationWizardGridController>()._CommitEvent();

            Assert.Equal("Wizard shirt", central.Scalar("SELECT Description FROM Item WHERE ItemLookupCode = 'ICW-1'"));
            Assert.Null(central.Scalar("SELECT ID FROM MELDADEX_ICW_Item WHERE ItemLookupCode = 'ICW-1'"));
        }

        [Fact]
        public async Task MatrixInTheWizardBatchIsCreatedWithOneItemForEachDetail()
        {
            SetNumberSettings();
            var size = Convert.ToInt32(central.Scalar("INSERT INTO MELDADEX_ICW_Dimension (Title, Type) VALUES ('Colour', 1); SELECT SCOPE_IDENTITY()"));
            central.Scalar("INSERT INTO MELDADEX_ICW_DimDetail (DimID, Code, Detail, Sequence) VALUES (@DimID, 'RED', 'Red', 2)", new SqlParameter("@DimID", size));
            central.Scalar("INSERT INTO MELDADEX_ICW_DimDetail (DimID, Code, Detail, Sequence) VALUES (@DimID, 'BLU', 'Blue', 1)", new SqlParameter("@DimID", size));
            central.Scalar("INSERT INTO MELDADEX_ICW_ItemClass (ID, ItemLookupCode, Description, Dimensions, Title1) VALUES (-10, 'CAP', 'Cap', 1, 'Colour')");
            central.Scalar("INSERT INTO MELDADEX_ICW_Item (ID, ItemLookupCode, Description, ItemClassID, ItemClassDetail1) VALUES (-11, 'CAP-RED', 'Cap red', -10, 'Red')");
            central.Scalar("INSERT INTO MELDADEX_ICW_Item (ID, ItemLookupCode, Description, ItemClassID, ItemClassDetail1) VALUES (-12, 'CAP-BLU', 'Cap blue', -10, 'Blue')");

            await ServiceFactory.Default.Resolve<ItemCreationWizardGridController>()._CommitEvent();

            var matrix = Convert.ToInt32(central.Scalar("SELECT ID FROM ItemClass WHERE ItemLookupCode = 'CAP'"));
            Assert.Equal(2, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM ItemClassComponent c JOIN Item i ON i.ID = c.ItemID WHERE c.ItemClassID = @ID AND i.ItemLookupCode LIKE 'CAP-%'", new SqlParameter("@ID", matrix))));
            Assert.Equal("Blue", central.Scalar("SELECT Detail1 FROM ItemClassComponent c JOIN Item i ON i.ID = c.ItemID WHERE i.ItemLookupCode = 'CAP-BLU'"));
            // Each detail's place in the dimension comes along as the matrix's display order.
            Assert.Equal(2, Convert.ToInt32(central.Scalar("SELECT DisplayOrder FROM MatrixAttributeDisplayOrder WHERE ItemClassID = @ID AND Attribute = 'Red'", new SqlParameter("@ID", matrix))));
        }

        [Fact]
        public void MatrixDimensionDetailAddedInItsDialogIsInTheDatabase()
        {
            var dimension = Convert.ToInt32(central.Scalar("INSERT INTO MELDADEX_ICW_Dimension (Title, Type) VALUES ('Size', 1); SELECT SCOPE_IDENTITY()"));
            // The matrix dimension dialog opens this one to add a detail to the selected dimension.
            var form = new MatrixDimDetailsPropForm { Result = new ICW_DimDetailModel { DimID = dimension } };
            form.Show();
            CentralDatabase.PumpUntil(() => form.Controls.Find("txtTitle", true)[0].Text == "Size");
            form.Controls.Find("txtDetail", true)[0].Text = "Large";
            form.Controls.Find("txtCode", true)[0].Text = "L";

            ((Button)form.Controls.Find("btnAdd", true)[0]).PerformClick();

            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Code FROM MELDADEX_ICW_DimDetail WHERE DimID = @DimID AND Detail = 'Large'", new SqlParameter("@DimID", dimension)) as string == "L");
            form.Dispose();
        }

        [Fact]
        public void MaskFieldsAreExpandedPaddedAndCut()
        {
            // The preview expands the profile's masks with the item's values before it lists the items to create.
            var preview = ServiceFactory.Default.Resolve<ItemPreviewDetailController>();
            var values = new[] { new object[] { "S1", "12345" }, new object[] { "D", "Shirt" }, new object[] { "N", 7L } };

            // A counter is padded with zeros to its size, a text value cut to it, and a field without a value stays for a later pass.
            Assert.Equal("Shirt-1234-007-%X", preview.AutoCreateText("%D-%S1{4}-%N{3}-%X", values));
        }

        /// <summary>Creating items queues their jobs for the stores, which read the head office's number settings.</summary>
        private void SetNumberSettings()
        {
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (NextNumber) VALUES ('1;1')");
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
        }

        private static borItemProfile Fill(borItemProfile profile, string code, string description)
        {
            profile.Code = code;
            profile.Description = description;
            profile.ItemLookupCodeMask = profile.DescriptionMask = profile.ExtendedDescriptionMask = profile.BinLocationMask = "";
            profile.SubDescription1Mask = profile.SubDescription2Mask = profile.SubDescription3Mask = "";
            profile.LinkedLookupCodeMask = profile.LinkedDescriptionMask = profile.FormulaOrder = "";
            profile.CostFormula = profile.ReplacementCostFormula = profile.PriceFormula = "";
            profile.PriceAFormula = profile.PriceBFormula = profile.PriceCFormula = "";
            return profile;
        }
    }
}
