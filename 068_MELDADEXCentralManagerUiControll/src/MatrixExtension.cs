/*
 * Provides the lists used to choose grid display columns. The available names come from a fixed
 * table built from DisplayGridColumns values. The shown columns are read line by line from
 * GridDisplay.txt in the application base directory. A missing file gives a single empty string
 * rather than an empty list or an error. The table is kept in a static field shared by every
 * instance and rebuilt on each read of GridDisplayColumn.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class MatrixExtension
    {
        /// <summary>
        /// Shared by all instances; each GridDisplayColumn get overwrites it with a new table.
        /// </summary>
        private static DataTable dtGridDisplay;


        public ArrayList AvailableFields
        {
            get
            {
                var colFields = new ArrayList();
                DataTable dtGrid = GridDisplayColumn;
                // The list holds the DataRow objects themselves, not their Description strings.
                colFields.AddRange(dtGrid.Rows);
                return colFields;
            }
        }

        public ArrayList ShowFields
        {
            get
            {
                var colFields = new ArrayList();
                // The file name is appended to BaseDirectory with a literal backslash. Each line
                // of the file becomes one entry.
                string[] allFields = ReadColumnFile(AppDomain.CurrentDomain.BaseDirectory + "\\GridDisplay.txt");
                colFields.AddRange(allFields);
                return colFields;
            }
        }

        public static string[] ReadColumnFile(string path)
        {
            // Default used when the file is absent: one empty string, so ShowFields then holds a
            // single blank entry.
            var line = new[] { "" };
            var fi = new FileInfo(path);
            if (fi.Exists) line = File.ReadAllLines(path);
            return line;
        }

        public DataTable GridDisplayColumn
        {
            get
            {
                // A new table is built on every get, so edits to a previously returned table do
                // not carry over to the next read.
                dtGridDisplay = new DataTable();
                dtGridDisplay.Columns.Add("Description");
                // The table has one Description column. Each row holds the Convert.ToString form
                // of one enum value, in the order added here.
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column1));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column2));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column3));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column4));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column5));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column6));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column7));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column8));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column9));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column10));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column11));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column12));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column13));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column14));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column15));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column16));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column17));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column19));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column20));
                dtGridDisplay.Rows.Add(Convert.ToString(DisplayGridColumns.Column21));

                return dtGridDisplay;
            }
        }
    }
}
