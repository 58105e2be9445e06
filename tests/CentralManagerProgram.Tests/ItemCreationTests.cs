/*
 * Checks how item profiles and matrix dimensions are stored. Profiles are saved straight through
 * the ItemProfile object, while dimension details, dimensions and matrix types go through their
 * dialogs: the form is shown, fields are filled, a button is clicked and the stored row is read
 * back by SQL. A modal card that a toolbar click opens is filled and saved from a WinForms timer
 * tick, which runs inside that card's own loop. Fill is shared with ItemCreationSettingsTests to
 * give a profile a code and a description and empty every mask and formula.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.Core;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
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
        /// <summary>
        /// Fixture shared by the "Central database" collection.
        /// </summary>
        private readonly CentralDatabase central;

        public ItemCreationTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void ItemProfileSavedIsInTheDatabase()
        {
            var profiles = new ItemProfile();
            // InitRec is called before each new profile, so current is a new record to fill.
            profiles.InitRec();
            var profile = Fill(profiles.current, "SHIRTS", "Shirts by size");
            profile.ItemLookupCodeMask = "SH####";

            // Save returns true on success, and it sets the profile's ID to the stored row's ID,
            // as checked below.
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
            // A first profile is stored under SHOES, so the second one duplicates its code.
            Assert.True(profiles.Save(Fill(profiles.current, "SHOES", "Shoes")));

            profiles.InitRec();
            var second = Fill(profiles.current, "SHOES", "Shoes again");

            // The duplicate code is refused with a ValidationException rather than a false return.
            Assert.Throws<ValidationException>(() => profiles.Save(second));
            // Only the first profile is stored.
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT COUNT(*) FROM MELDADEX_ICW_Profile WHERE Code = @Code", new SqlParameter("@Code", "SHOES"))));
        }

        [Fact]
        public void MatrixDimensionDetailAddedInItsDialogIsInTheDatabase()
        {
            // Type 1 is a dimension, as the dimension list shows it.
            var dimension = Convert.ToInt32(central.Scalar("INSERT INTO MELDADEX_ICW_Dimension (Title, Type) VALUES ('Size', 1); SELECT SCOPE_IDENTITY()"));
            // The matrix dimension dialog opens this one to add a detail to the selected dimension.
            var form = new MatrixDimDetailsPropForm { Result = new ICW_DimDetailModel { DimID = dimension } };
            // The form loads the title of the dimension given by DimID.
            form.Show();
            // Seeing "Size" shows that the form has read the dimension before it is filled.
            CentralDatabase.PumpUntil(() => form.Controls.Find("txtTitle", true)[0].Text == "Size");
            form.Controls.Find("txtDetail", true)[0].Text = "Large";
            form.Controls.Find("txtCode", true)[0].Text = "L";

            ((Button)form.Controls.Find("btnAdd", true)[0]).PerformClick();

            // The detail is stored under the dimension's ID with the typed code.
            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Code FROM MELDADEX_ICW_DimDetail WHERE DimID = @DimID AND Detail = 'Large'", new SqlParameter("@DimID", dimension)) as string == "L");
            form.Dispose();
        }

        /// <summary>A dimension saved in its dialog keeps the type (1) under which the dimension list shows it.</summary>
        [Fact]
        public void MatrixDimensionSavedInItsDialogKeepsItsType()
        {
            var dimension = Convert.ToInt32(central.Scalar("INSERT INTO MELDADEX_ICW_Dimension (Title, Type) VALUES ('Colour', 1); SELECT SCOPE_IDENTITY()"));
            // The dialog is opened on the existing dimension's ID.
            var form = new MatrixDimPropForm(dimension);
            form.Show();
            CentralDatabase.PumpUntil(() => form.Controls.Find("txtTitle", true)[0].Text == "Colour");

            ((Button)form.Controls.Find("btnAdd", true)[0]).PerformClick();

            // btnAdd gives the dialog an OK result once it has saved.
            CentralDatabase.PumpUntil(() => form.DialogResult == DialogResult.OK);
            // Saving again must not change Type 1, which would take the dimension off the list.
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT Type FROM MELDADEX_ICW_Dimension WHERE ID = @ID", new SqlParameter("@ID", dimension))));
            form.Dispose();
        }

        /// <summary>A type added as Dimension in the matrix dimension card is stored as a dimension (1), not as an attribute (2).</summary>
        [Fact]
        public void MatrixTypeAddedAsDimensionIsStoredAsDimension()
        {
            central.Scalar("INSERT INTO MELDADEX_ICW_Dimension (Title, Type) VALUES ('Length', 1)");
            // The profile card's matrix title buttons open the dimension card so.
            var form = new frmMatrixDimension();
            // OpenRecord with New and ID 0 returns true when the card is ready for a new type.
            Assert.True(form.OpenRecord(CardFormAction.New, 0));
            form.Show();

            // The type card opens modally: fill it and save it from within its own message loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The type card is modal, so it is handled here from within its own loop.
                var card = Application.OpenForms.OfType<frmMatrixType>().FirstOrDefault(f => f.Visible);
                if (card != null)
                {
                    // Stopped first so that the card is filled and saved only once.
                    timer.Stop();
                    // Index 1 of cmbType is the Dimension entry, which must be stored as Type 1.
                    card.Controls.Find("txtTitle", true)[0].Text = "Waist";
                    ((ComboBox)card.Controls.Find("cmbType", true)[0]).SelectedIndex = 1;
                    Tool(card, AppResource.TOOL_BTN_SAVE1).PerformClick();
                }
            };
            timer.Start();
            // The types' New comes before the values' New of the same caption.
            Tool(form, AppResource.LBL_NEW).PerformClick();

            // The New click returns once the type card has saved and closed.
            timer.Dispose();
            // The added type is stored with Type 1, not 2.
            Assert.Equal(1, Convert.ToInt32(central.Scalar("SELECT Type FROM MELDADEX_ICW_Dimension WHERE Title = 'Waist'")));
            form.Dispose();
        }

        private static ToolStripItem Tool(Control form, string caption) =>
            All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == caption && i.Enabled);

        private static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        internal static borItemProfile Fill(borItemProfile profile, string code, string description)
        {
            profile.Code = code;
            profile.Description = description;
            // Chained assignments set every mask to the empty string; a test can set one
            // afterwards, as ItemLookupCodeMask is set to "SH####".
            profile.ItemLookupCodeMask = profile.DescriptionMask = profile.ExtendedDescriptionMask = profile.BinLocationMask = "";
            profile.SubDescription1Mask = profile.SubDescription2Mask = profile.SubDescription3Mask = "";
            profile.LinkedLookupCodeMask = profile.LinkedDescriptionMask = profile.FormulaOrder = "";
            profile.CostFormula = profile.ReplacementCostFormula = profile.PriceFormula = "";
            profile.PriceAFormula = profile.PriceBFormula = profile.PriceCFormula = "";
            // The same record is returned, so callers can fill and save in one expression.
            return profile;
        }
    }
}
