/*
 * Reads and writes the list data saved for one login key in RR_LoginData. Select returns every row
 * of the key as recSysLoginData records, ordered by type and then number. Post replaces the single
 * row that matches the key, type and number inside one scope, or only deletes it when param is
 * "D".
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// Users' saved list data in RR_LoginData, one row for each key, type and number.
    /// </summary>
    public class aoSysLoginData : aoBase
    {
        public aoSysLoginData(IBusinessContext context)
            : base(context)
        {
        }

        /// <summary>
        /// The filter, order and param arguments are ignored, so the key alone picks the rows. A
        /// key with no rows gives an empty array, not null.
        /// </summary>
        public override object Select(object filter, object order, string key, string param)
        {
            var list = new List<recSysLoginData>();
            var cmd = new SqlCommand("SELECT [Type], [Number], [Text], [Data] FROM RR_LoginData WHERE [LoginKey] = @key ORDER BY [Type], [Number]");
            cmd.Parameters.AddWithValue("@key", key);
            using (SqlDataReader r = Database.DefaultScope.ExecuteReader(cmd))
            {
                while (r.Read())
                {
                    // Type and Number are read as non-nullable ints, while a database NULL in Text
                    // or Data becomes null.
                    list.Add(new recSysLoginData
                    {
                        Type = r.GetInt32(0),
                        Number = r.GetInt32(1),
                        Text = r.IsDBNull(2) ? null : r.GetString(2),
                        Data = r.IsDBNull(3) ? null : r.GetString(3)
                    });
                }
            }
            return list.ToArray();
        }

        public override void Post(object record, string key, string param)
        {
            var rec = (recSysLoginData)record;
            using (var scope = Database.CreateScope(false))
            {
                // The delete followed by the insert acts as an upsert. When no row exists the
                // delete touches nothing and the insert adds one. Both run in the same scope, so
                // neither takes effect unless Commit is reached.
                var del = new SqlCommand("DELETE FROM RR_LoginData WHERE [LoginKey] = @key AND [Type] = @type AND [Number] = @number");
                del.Parameters.AddWithValue("@key", key);
                del.Parameters.AddWithValue("@type", rec.Type);
                del.Parameters.AddWithValue("@number", rec.Number);
                scope.ExecuteNonQuery(del);
                // Any param other than "D", null included, writes the record back after the
                // delete.
                if (param != "D")
                {
                    var ins = new SqlCommand("INSERT INTO RR_LoginData ([LoginKey], [Type], [Number], [Text], [Data]) VALUES (@key, @type, @number, @text, @data)");
                    ins.Parameters.AddWithValue("@key", key);
                    ins.Parameters.AddWithValue("@type", rec.Type);
                    ins.Parameters.AddWithValue("@number", rec.Number);
                    // A size of -1 declares an nvarchar(max) parameter. A null Text is sent as
                    // DBNull, so the column stays NULL rather than holding an empty string.
                    ins.Parameters.Add("@text", SqlDbType.NVarChar, -1).Value = (object)rec.Text ?? System.DBNull.Value;
                    ins.Parameters.Add("@data", SqlDbType.NVarChar, -1).Value = (object)rec.Data ?? System.DBNull.Value;
                    scope.ExecuteNonQuery(ins);
                }
                scope.Commit();
            }
        }
    }
}
