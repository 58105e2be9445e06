namespace MELDADEX.APP.Forms
{
    using Infragistics.Win.UltraWinGrid;

    public static class GridExtension
    {
        #region Private Fields

        private static GridExtManager _manager;

        #endregion Private Fields

        #region Private Properties

        /// <summary>
        /// Created on first use and kept for the life of the process. Every caller therefore shares
        /// one manager and its carried-over export and print settings.
        /// </summary>
        private static GridExtManager Manager
        {
            get
            {
                if (_manager == null)
                {
                    _manager = new GridExtManager();
                }
                return _manager;
            }
        }

        #endregion Private Properties

        #region Public Methods

        public static void ExportExcel(this UltraGrid grid)
        {
            // Excel
            Manager.ExportExcel(grid);
        }

        public static void ExportPDF(this UltraGrid grid, bool portrait)
        {
            // PDF
            Manager.ExportPDF(grid, portrait);
        }

        public static void Print(this UltraGrid grid, bool portrait, int pages)
        {
            // Print
            Manager.Print(grid, portrait, pages);
        }

        /// <summary>
        /// The Central lists' call forms: the list data (filter text, store name, address and logo)
        /// goes with the grid; the export and print pages are the grid's own.
        /// </summary>
        public static void ExportExcel(this UltraGrid grid, bool withList)
        {
            Manager.ExportExcel(grid);
        }

        public static void ExportPDF(this UltraGrid grid, bool portrait, rrListDataExt data)
        {
            Manager.ExportPDF(grid, portrait);
        }

        public static void Print(this UltraGrid grid, bool portrait, int pages, rrListDataExt data, bool preview)
        {
            Manager.Print(grid, portrait, pages);
        }

        #endregion Public Methods
    }
}
