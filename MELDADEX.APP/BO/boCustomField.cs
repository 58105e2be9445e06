/*
 * Holds the caption of each custom field for three sets, customer (List), supplier (ListSupplier)
 * and item (ListItem), and saves them to CustomCaption keyed by Style. The customer set is filled
 * by Load(name, fields), and its stored captions are then read by Load(id). The supplier and item
 * sets are filled and read in a single call of Load(id, fields). Save writes every set that has
 * been loaded in one scope and clears CFText.Updated, which is all that HasChanges looks at.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The captions of the custom fields of customers, suppliers and items (CustomCaption, one
    /// row for each field's style), each set in a list of its own.
    /// </summary>
    public class boCustomField
    {
        /// <summary>
        /// These are the ids that Load(int, fields) compares against to decide which list keeps the
        /// fields.
        /// </summary>
        public const int CUSTOMER = 101100003;
        public const int SUPPLIER = 101100004;
        public const int ITEM = 101100005;

        /// <summary>
        /// Whether a caption was edited since the captions were read or saved.
        /// </summary>
        public class CustomFieldText
        {
            /// <summary>
            /// Load(id) and Save reset this to false, and nothing in this class sets it to true.
            /// </summary>
            public bool Updated { get; set; }
        }

        private readonly IBusinessContext _context;

        public boCustomField(IBusinessContext context)
        {
            _context = context;
            List = new BindingList<rrCustomFieldDat>();
            CFText = new CustomFieldText();
        }

        public int ID { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// This list is created once in the constructor and is never null. ListSupplier and
        /// ListItem stay null until their Load runs, and Save skips them while they are null.
        /// </summary>
        public BindingList<rrCustomFieldDat> List { get; }

        public BindingList<rrCustomFieldDat> ListSupplier { get; private set; }

        public BindingList<rrCustomFieldDat> ListItem { get; private set; }

        public CustomFieldText CFText { get; }

        private SqlDatabase Database
        {
            get { return ((IDatabaseContext)_context).Database; }
        }

        /// <summary>
        /// Takes the fields of the first (customer) set.
        /// </summary>
        public void Load(string name, rrCustomFieldDat[] fields)
        {
            // Fill refills the existing List instead of replacing it, so anything bound to List
            // keeps its reference.
            Name = name;
            Fill(List, fields);
        }

        /// <summary>
        /// Reads the stored captions of the first set.
        /// </summary>
        public void Load(int id)
        {
            ID = id;
            ReadCaptions(List);
            CFText.Updated = false;
        }

        /// <summary>
        /// Takes the fields of the supplier or item set and reads their stored captions.
        /// </summary>
        public void Load(int id, rrCustomFieldDat[] fields)
        {
            // The fields go into a new list that is assigned only afterward. An id other than
            // SUPPLIER or ITEM still reads the captions, but the list is kept nowhere.
            var list = new BindingList<rrCustomFieldDat>();
            Fill(list, fields);
            ReadCaptions(list);
            if (id == SUPPLIER) ListSupplier = list;
            else if (id == ITEM) ListItem = list;
        }

        public bool HasChanges()
        {
            return CFText.Updated;
        }

        /// <summary>
        /// Writes the captions of every set.
        /// </summary>
        public bool Save()
        {
            using (SqlDatabaseScope scope = Database.CreateScope(false))
            {
                foreach (BindingList<rrCustomFieldDat> list in new[] { List, ListSupplier, ListItem })
                {
                    if (list == null) continue;
                    foreach (rrCustomFieldDat field in list)
                    {
                        // The update runs first, and the insert runs only when no row had that
                        // Style. For example, a field with Style 7 that is missing from the table
                        // gets a new row with HQID 0. A null caption is stored as an empty string.
                        var update = new SqlCommand("UPDATE [CustomCaption] SET [Caption] = @caption WHERE [Style] = @style");
                        update.Parameters.AddWithValue("@caption", field.Caption ?? string.Empty);
                        update.Parameters.AddWithValue("@style", field.Style);
                        if (scope.ExecuteNonQuery(update) == 0)
                        {
                            var insert = new SqlCommand("INSERT INTO [CustomCaption] ([HQID], [Style], [Caption]) VALUES (0, @style, @caption)");
                            insert.Parameters.AddWithValue("@style", field.Style);
                            insert.Parameters.AddWithValue("@caption", field.Caption ?? string.Empty);
                            scope.ExecuteNonQuery(insert);
                        }
                    }
                }
                scope.Commit();
            }
            CFText.Updated = false;
            return true;
        }

        /// <summary>
        /// Each field is added as a new rrCustomFieldDat built from its Style, Name and Caption, so
        /// the list holds its own objects and not the caller's. A null array leaves the list empty.
        /// </summary>
        private static void Fill(BindingList<rrCustomFieldDat> list, rrCustomFieldDat[] fields)
        {
            list.Clear();
            foreach (rrCustomFieldDat f in fields ?? new rrCustomFieldDat[0])
            {
                list.Add(new rrCustomFieldDat(f.Style, f.Name, f.Caption));
            }
        }

        /// <summary>
        /// All of CustomCaption is read once into a dictionary keyed by Style, and a later row with
        /// the same Style overwrites an earlier one. A stored caption replaces the field's caption
        /// only when it is non-empty, so a NULL or empty one keeps the caption passed in.
        /// ResetBindings refreshes bound controls after captions were set on the items.
        /// </summary>
        private void ReadCaptions(BindingList<rrCustomFieldDat> list)
        {
            var captions = new Dictionary<int, string>();
            using (SqlDataReader r = Database.DefaultScope.ExecuteReader(new SqlCommand("SELECT [Style], [Caption] FROM [CustomCaption]")))
            {
                while (r.Read()) captions[r.GetInt32(0)] = r.IsDBNull(1) ? string.Empty : r.GetString(1);
            }
            foreach (rrCustomFieldDat field in list)
            {
                string caption;
                if (captions.TryGetValue(field.Style, out caption) && caption.Length > 0) field.Caption = caption;
            }
            list.ResetBindings();
        }
    }
}
