using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using MELDADEX.APP.Core;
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
            // The new profile takes the ID it was stored under.
            Assert.Equal(Convert.ToInt32(central.Scalar("SELECT ID FROM MELDADEX_ICW_Profile WHERE Code = 'SHIRTS'")), profile.ID);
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

        /// <summary>A dimension saved in its dialog keeps the type (1) under which the dimension list shows it.</summary>
        [Fact]
        public void MatrixDimensionSavedInItsDialogKeepsItsType()
        {
            var dimension = Convert.ToInt32(central.Scalar("INSERT INTO MELDADEX_ICW_Dimension (Title, Type) VALUES ('Colour', 1); SELECT SCOPE_IDENTITY()"));
            var form = new MatrixDimPropForm(dimension);
            form.Show();
            CentralDatabase.PumpUntil(() => form.Controls.Find("txtTitle", true)[0].Text == "Colour");

            ((Button)form.Controls.Find("btnAdd", true)[0]).PerformClick();

            CentralDatabase.PumpUntil(() => form.DialogResult == DialogResult.OK);
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT Type FROM MELDADEX_ICW_Dimension WHERE ID = @ID", new SqlParameter("@ID", dimension))));
            form.Dispose();
        }

        internal static borItemProfile Fill(borItemProfile profile, string code, string description)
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
