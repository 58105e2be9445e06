using System.Data;
using MELDADEX.APP.DB;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// What a detail screen is opened with: the record's ID, the grid rows it can step through
    /// and the row it stands on, the grid's controller to refresh, and whether the record is new
    /// or a copy.
    /// </summary>
    public class DetailContext
    {
        public int ID { get; set; }
        public DataRow[] GridRows { get; set; }
        public int CurrentRowIndex { get; set; }
        public IParentGridManipulator GridController { get; set; }
        public bool IsCopy { get; set; }
        private bool isNew;
        /// <summary>
        /// A record that names no row (ID 0) is new: the grids open a new record with ID 0, and a
        /// card's "Save and New" sets its ID back to 0.
        /// </summary>
        public bool IsNew { get => isNew || ID == 0; set => isNew = value; }
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// A worksheet's stores share one worksheet (the worksheet card reads it on any context).
        /// </summary>
        public bool IsMultipleStoreInOneWorksheet { get; set; }

        /// <summary>
        /// What the screen shows (a worksheet's kind, a list's source), and the filter table it
        /// offers.
        /// </summary>
        public DataSourceKind DataSource { get; set; }
        public rrTable rrtable { get; set; }

        /// <summary>
        /// The grid row's sequence number where rows are numbered rather than keyed by ID.
        /// </summary>
        public int SNo { get; set; }

        /// <summary>
        /// Takes over another context's record, rows and position.
        /// </summary>
        public void SetFrom(DetailContext context)
        {
            ID = context.ID;
            GridRows = context.GridRows;
            CurrentRowIndex = context.CurrentRowIndex;
            GridController = context.GridController;
            IsCopy = context.IsCopy;
            IsNew = context.IsNew;
        }
    }
}
