/*
 * Binds a record's extended properties to a grid on a form and persists them to the property
 * table. LoadExtendedPropertiesTab refills _object.Values from the row whose key field equals
 * recId, creates the grid on first use and fills it. Edits in the Value column go straight into
 * _object.Values and reach the database only when SaveExtendedProperties runs.
 * SaveExtendedProperties tries an UPDATE and falls back to an INSERT when no row matched. Values
 * is the state shared by the grid, the reader and the writer.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace MELDADEX.Entities.ExtendedProperties
{
    /// <summary>
    /// Shows a record's extended properties on its card (a grid of names and values docked at
    /// the card's foot), reads them from their table and writes them back.
    /// </summary>
    public class UIHelper
    {
        private readonly string _connectionString;
        private readonly EntityExtendedProperties _object;
        private readonly Form _form;
        /// <summary>
        /// Null until the first LoadExtendedPropertiesTab; that call creates the grid and adds it
        /// to the form.
        /// </summary>
        private DataGridView _grid;

        /// <summary>
        /// The key of the record the values belong to; the card sets it after saving a new record.
        /// </summary>
        public int recId;

        public UIHelper(string connectionString, EntityExtendedProperties extendedObject, Form form, int recordId)
        {
            _connectionString = connectionString;
            _object = extendedObject;
            _form = form;
            recId = recordId;
        }

        public void LoadExtendedPropertiesTab()
        {
            // Cleared first so values from a previously shown record never leak into this one.
            _object.Values.Clear();
            // A recId of 0 means no stored row exists yet, so no query runs and every property
            // shows as empty.
            if (recId != 0)
            {
                using (var cnn = new SqlConnection(_connectionString))
                {
                    cnn.Open();
                    // Table and key field names are inserted into the text in brackets; only the
                    // id is a parameter. The SqlDataReader name indexer throws
                    // IndexOutOfRangeException if a listed property is not a column of the table.
                    var cmd = new SqlCommand(string.Format("SELECT * FROM [{0}] WHERE [{1}] = @id", _object.TableName, _object.KeyField), cnn);
                    cmd.Parameters.AddWithValue("@id", recId);
                    using (SqlDataReader r = cmd.ExecuteReader())
                    {
                        // Only the first matching row is read; with no row the values stay empty.
                        if (r.Read())
                        {
                            // DBNull becomes null so the grid and AddValues treat a stored null
                            // like a missing value.
                            foreach (string p in _object.Properties) _object.Values[p] = r[p] == DBNull.Value ? null : r[p];
                        }
                    }
                }
            }
            // The grid is built once per helper, so repeated loads reuse it and the CellEndEdit
            // handler is attached only once.
            if (_grid == null)
            {
                _grid = new DataGridView { Dock = DockStyle.Bottom, AllowUserToAddRows = false, RowHeadersVisible = false, Height = 120 };
                _grid.Columns.Add("Name", "Name");
                _grid.Columns.Add("Value", "Value");
                _grid.Columns[0].ReadOnly = true;
                // The row's Name cell gives the key and the Value cell the new value.
                _grid.CellEndEdit += (s, e) => _object.Values[(string)_grid.Rows[e.RowIndex].Cells[0].Value] = _grid.Rows[e.RowIndex].Cells[1].Value;
                _form.Controls.Add(_grid);
            }
            // Fills the rows only after Values has been reloaded.
            PerformFormattingOnExtendedProperties();
        }

        /// <summary>
        /// Rebuilds every row from Properties in their order; a property absent from Values shows
        /// an empty value because TryGetValue leaves it null.
        /// </summary>
        public void PerformFormattingOnExtendedProperties()
        {
            // Before the first load there is no grid, so the call does nothing.
            if (_grid == null) return;
            _grid.Rows.Clear();
            foreach (string p in _object.Properties)
            {
                object value;
                _object.Values.TryGetValue(p, out value);
                _grid.Rows.Add(p, value);
            }
            // The grid is hidden when the entity has no extended properties.
            _grid.Visible = _object.Properties.Length > 0;
        }

        /// <summary>
        /// Writes the values under recId: the record's row is updated, or made.
        /// </summary>
        public void SaveExtendedProperties()
        {
            // With no properties the SET list would be empty and the UPDATE text invalid, so it
            // returns before opening a connection.
            if (_object.Properties.Length == 0) return;
            using (var cnn = new SqlConnection(_connectionString))
            {
                cnn.Open();
                // For Properties {"Color", "Size"} this gives "[Color] = @p0, [Size] = @p1".
                string set = string.Join(", ", _object.Properties.Select((p, i) => string.Format("[{0}] = @p{1}", p, i)));
                var update = new SqlCommand(string.Format("UPDATE [{0}] SET {1} WHERE [{2}] = @id", _object.TableName, set, _object.KeyField), cnn);
                AddValues(update);
                // Zero rows affected means no row has this key yet, so one is inserted.
                if (update.ExecuteNonQuery() == 0)
                {
                    string cols = string.Join(", ", _object.Properties.Select(p => "[" + p + "]"));
                    string vals = string.Join(", ", _object.Properties.Select((p, i) => "@p" + i));
                    // For the same two properties: INSERT INTO [T] ([Key], [Color], [Size]) VALUES
                    // (@id, @p0, @p1).
                    var insert = new SqlCommand(string.Format("INSERT INTO [{0}] ([{1}], {2}) VALUES (@id, {3})", _object.TableName, _object.KeyField, cols, vals), cnn);
                    // The insert gets its own freshly built parameters rather than sharing the
                    // update's.
                    AddValues(insert);
                    insert.ExecuteNonQuery();
                }
            }
        }

        private void AddValues(SqlCommand cmd)
        {
            cmd.Parameters.AddWithValue("@id", recId);
            for (int i = 0; i < _object.Properties.Length; i++)
            {
                object value;
                _object.Values.TryGetValue(_object.Properties[i], out value);
                cmd.Parameters.AddWithValue("@p" + i, value ?? DBNull.Value);
            }
        }
    }
}
