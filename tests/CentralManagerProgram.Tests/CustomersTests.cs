using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.WinUI.SubViewManagers;
using MELDADEX.RMS.AR.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The customer, AR, invoice and GL account screens as the grid window opens them.
    /// </summary>
    [Collection("Central database")]
    public sealed class CustomersTests
    {
        private readonly CentralDatabase central;

        public CustomersTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void FinanceChargeEditedFromItsGridOpensTheARCardAndReloadsTheGrid()
        {
            central.Scalar("INSERT INTO AR_FinanceCharge (Code, Name, MinimumCharge, AnnualInterestRate) VALUES ('FC1', 'Late payment', 5, 18)");
            var controller = ServiceFactory.Default.Resolve<FinanceChargesGridController>();
            var grid = new GridWindow();
            controller.InitializeAsync(grid).Wait();
            var loaded = grid.Rows;
            var row = loaded.Single(r => (string)r["Code"] == "FC1");

            var subView = new FinanceChargesGridSubViewManager();
            subView.Initialize(new Form(), controller);
            var cards = new List<frmFinanceChargeCard>();
            using (CloseCardsWhenShown(cards))
                subView.EditRecord(row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c]));

            Assert.Single(cards);
            // After the card, the grid reads its rows again.
            CentralDatabase.PumpUntil(() => grid.Rows != loaded);
            Assert.Equal("Late payment", grid.Rows.Single(r => (string)r["Code"] == "FC1")["Name"]);
        }

        /// <summary>Closes each card of type T that a modal call shows, and lists them.</summary>
        private static Timer CloseCardsWhenShown<T>(List<T> cards) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var card in Application.OpenForms.OfType<T>().Where(c => c.Visible).ToList())
                {
                    cards.Add(card);
                    card.Close();
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>The grid window's part of a grid: it holds what the controller loads.</summary>
        private sealed class GridWindow : IGridFormViewModel
        {
            public DataRow[] Rows = new DataRow[0];

            public object GridDataSource
            {
                get { return null; }
                set { Rows = ((DataSet)value)?.Tables[0].DefaultView.ToTable().Rows.Cast<DataRow>().ToArray() ?? Rows; }
            }

            public DataSourceKind DataSourceKind => default(DataSourceKind);
            public StatusInfo GridStatus => default(StatusInfo);
            public int StoreID => 0;
            public string SearchText { get; set; }
            public string SearchLabel { get; set; }
            public void AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc) { }
            public Type GetColumnType(string columnKey) => typeof(object);
            public string GetColumnCaption(string columnKey) => columnKey;
            public void SelectRecordWithID(object recordId) { }
        }
    }
}
