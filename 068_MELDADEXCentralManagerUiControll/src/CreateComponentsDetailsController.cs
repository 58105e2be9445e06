/*
 * Fills the create-components view with lookup-code and description choices built from the
 * context's dimensions. InitializeAsync stores the view and context, builds the tables through
 * PrepareComboValue, and clears checkSaperater. Both tables start with a "<None>" row (ID 0, Value
 * "01"). Each dimension with text adds one code row to the lookup table and one attribute row and
 * one code row to the description table. The same two table instances are given to all three
 * lookup slots and all three description slots.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class CreateComponentsDetailsController : BaseDetailController<DetailContext> {

        #region Data
        private DataTable _dtItemLookupCode;
        private DataTable _dtDescription;
        private CreateComponentsDetailContext _context;
        private IDimensionData _Dimension;
        private ICreateComponentsViewModel _view;
        #endregion

        #region Public

        /// <summary>
        /// With a null context nothing is built or assigned to the view. With no dimensions the
        /// tables are built but the view's lookup properties are left as they were.
        /// </summary>
        public async Task InitializeAsync(ICreateComponentsViewModel viewModel, CreateComponentsDetailContext context)
        {
            _view = viewModel;
            _context = context;
            PrepareComboValue();
            _view.checkSaperater = false;
        }

        #endregion

        #region private

        void InitDataTable()
        {
            _dtItemLookupCode = new DataTable();
            _dtDescription = new DataTable();
            _dtItemLookupCode.Columns.Add("ID", typeof(int));
            _dtItemLookupCode.Columns.Add("Description", typeof(String));
            _dtItemLookupCode.Columns.Add("Value", typeof(String));

            var _row = _dtItemLookupCode.NewRow();
            _row["ID"] = 0;
            _row["Description"] = "<None>";
            _row["Value"] = "01";

            _dtItemLookupCode.Rows.Add(_row);

            _dtDescription.Columns.Add("ID", typeof(int));
            _dtDescription.Columns.Add("Description", typeof(String));
            _dtDescription.Columns.Add("Value", typeof(String));

            var _row1 = _dtDescription.NewRow();
            _row1["ID"] = 0;
            _row1["Description"] = "<None>";
            _row1["Value"] = "01";

            _dtDescription.Rows.Add(_row1);
        }

        private void PrepareComboValue()
        {
            if (_context == null)
            {
                return;
            }
            InitDataTable();
            // Dimensions must not be null, or reading Length throws.
            if (_context.Dimensions.Length == 0)
            {
                return;
            }
           
            int i = 1;
            foreach (var dimWClass in _context.Dimensions)
            {
                // Dimensions with empty text are skipped without using an ID, so i counts only
                // dimensions with text. Null text is not equal to "", so such a dimension is still
                // processed.
                if (dimWClass.DimensionText != "")
                {
                    var _row = _dtItemLookupCode.NewRow();
                    _row["ID"] = i;
                    _row["Description"] = dimWClass.DimensionText + " Code";
                    // Reads the first row of the first table of DimensionAttributes, which throws
                    // if that table or row is missing.
                    _row["Value"] = Convert.ToString(dimWClass.DimensionAttributes.Tables[0].Rows[0]["Code"]);

                    _dtItemLookupCode.Rows.Add(_row);

                    var _row1 = _dtDescription.NewRow();
                    _row1["ID"] = i;
                    _row1["Description"] = dimWClass.DimensionText;
                    _row1["Value"] = Convert.ToString(dimWClass.DimensionAttributes.Tables[0].Rows[0]["Attribute"]);
                    _dtDescription.Rows.Add(_row1);

                    var _row2 = _dtDescription.NewRow();
                    // Code rows are offset by 3. With up to three dimensions that have text,
                    // attribute IDs 1–3 and code IDs 4–6 never collide. Example: two such
                    // dimensions give description IDs 0, 1, 4, 2, 5.
                    _row2["ID"] = i+3;
                    _row2["Description"] = dimWClass.DimensionText + " Code";
                    _row2["Value"] = Convert.ToString(dimWClass.DimensionAttributes.Tables[0].Rows[0]["Code"]);
                    _dtDescription.Rows.Add(_row2);



                    i++;
                }
            }         

            // Subtracts the "<None>" row. Example: two named dimensions give 3 rows and a count of
            // 2.
            _view.DiamensionCount = _dtItemLookupCode.Rows.Count - 1;
            // All three slots share one table instance, so a change to the rows through any slot
            // shows in all three.
            _view.Lookup1 = _dtItemLookupCode;
            _view.Lookup2 = _dtItemLookupCode;
            _view.Lookup3 = _dtItemLookupCode;
            _view.Description1 = _dtDescription;
            _view.Description2 = _dtDescription;
            _view.Description3 = _dtDescription;
        }

        #endregion

    }
}
