using System.Data;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Forms.Common;
using MELDADEX.SR.Rules;
using Xunit;

namespace APP.Tests
{
    [Collection("Store")]
    public class FormTests
    {
        private readonly StoreFixture _store;

        public FormTests(StoreFixture store)
        {
            _store = store;
        }

        [Fact]
        public void PriceRoundingRulesAreShownEditedAndReadBack()
        {
            var rules = new rrPriceRounding(2) { RangeFrom = 0.5m, Method = rrPriceRoundingMethod.RoundDown };
            rules.Add(new rrPriceRoundingRule { RangeTo = 10m, MultipleOf = 0.05m, DoMultiple = true });
            rules.Add(new rrPriceRoundingRule { RangeTo = 100m, EndPriceWith = 0.99m, DoEndPrice = true });
            using (var form = new frmPriceRound(new Host(_store.Context).Core))
            {
                Assert.True(form.Init(rules));
                StoreFixture.Field<UltraNumericEditor>(form, "numRangeTo2").Value = 50m;
                StoreFixture.Field<UltraCheckEditor>(form, "chkMultiple2").Checked = true;
                var read = new rrPriceRounding(2);
                read.Add(new rrPriceRoundingRule());
                read.Add(new rrPriceRoundingRule());
                Assert.True(form.Read(read));
                Assert.Equal(0.5m, read.RangeFrom);
                Assert.Equal(rrPriceRoundingMethod.RoundDown, read.Method);
                Assert.Equal(10m, read[0].RangeTo);
                Assert.True(read[0].DoMultiple);
                Assert.Equal(50m, read[1].RangeTo);
                Assert.True(read[1].DoMultiple);
                Assert.Equal(0.99m, read[1].EndPriceWith);
                // The second range starts one cent above the first one's end.
                Assert.Equal(10.01m, System.Convert.ToDecimal(StoreFixture.Field<UltraNumericEditor>(form, "numRangeFr2").Value));
            }
        }

        [Fact]
        public void StandardFilterOffersDictionaryColumnsForSelection()
        {
            var department = new rrTableColumn("DepartmentID", "Department", rrTableColumnType.Option, 1, "Department");
            using (var filter = new RrStdFilter())
            {
                filter.Init(new Host(_store.Context).Core);
                filter.AddNoFilter();
                filter.AddTableFilter(department);
                // Open picks the option after No filter: the department.
                filter.Open();
                Assert.Equal(rrFilterQueryType.SelectFilter, filter.FilterType);
                Assert.Same(department, filter.GetSelections().Column);
            }
        }

        [Fact]
        public void CardStaysOpenWhenItsSaveOnClosingIsRefused()
        {
            using (var dialogs = new Dialogs())
            using (var card = new RefusedCard(new Host(_store.Context).Core))
            {
                card.Init();
                Assert.True(card.OpenRecord(CardFormAction.Edit, 1));
                card.Show();
                // Yes to saving the edits; the refusal is shown and the edits stay on screen.
                card.Close();
                Assert.Equal("Code is required.", dialogs.Messages.Last());
                Assert.True(card.Visible);
                card.Edited = false;
                card.Close();
                Assert.False(card.Visible);
            }
        }

        [Fact]
        public void SearchFindsTheValueInANumberSortedList()
        {
            var table = new DataTable();
            table.Columns.Add("Number", typeof(int));
            foreach (int n in new[] { 20, 1, 10, 2, 9 })
            {
                table.Rows.Add(n);
            }
            using (var list = new System.Windows.Forms.Form())
            using (var search = new frmSearch { SearchText = "10" })
            {
                var grid = new UltraGrid { DataSource = table };
                list.Controls.Add(grid);
                list.Show();
                grid.DisplayLayout.Bands[0].SortedColumns.Add("Number", false);
                search.InitGrid(grid);
                Assert.True(search.Find());
                Assert.Equal(10, grid.ActiveRow.Cells["Number"].Value);
            }
        }

        /// <summary>
        /// A card whose rules refuse the edited record when it is saved.
        /// </summary>
        private sealed class RefusedCard : frmBaseCard
        {
            public bool Edited = true;
            public RefusedCard(IModuleContext context) : base(context) { FormID = 1; }
            protected override bool HasChanges { get { return Edited; } }
            protected override bool SaveRecord(int action) { throw new ValidationException("Code is required."); }
        }
    }
}
