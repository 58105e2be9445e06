/*
 * Select runs one query for both cases and maps each row to a lorAccountGroup; the override from
 * aoBase forwards to it. Post throws, so account groups are read only through this class.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// The account groups (AR_AccountGroup): all of them, or the one whose ID the key gives, by
    /// description.
    /// </summary>
    public class aoAccountGroup : aoBase, IActionSelect
    {
        public aoAccountGroup(IBusinessContext context) : base(context)
        {
        }

        public object Select(rrTableQuery query, object record, string key, string param)
        {
            // @id IS NULL OR [ID] = @id lets the same text return every group or just one.
            var cmd = new SqlCommand("SELECT [ID], [Description], [CreditLimit], [PayTermsID], [FinChargeID] FROM [AR_AccountGroup] WHERE @id IS NULL OR [ID] = @id ORDER BY [Description]");
            int id;
            // A key that does not parse (null, empty, "abc") becomes DBNull and returns all
            // groups; "12" returns only group 12.
            cmd.Parameters.AddWithValue("@id", int.TryParse(key, out id) ? (object)id : System.DBNull.Value);
            var list = new List<lorAccountGroup>();
            using (var r = Database.DefaultScope.ExecuteReader(cmd))
            {
                while (r.Read())
                {
                    // Code is the ID as text; CreditLimit, PayTermsID and FinChargeID must be
                    // non-null, since GetDecimal and GetInt32 throw on null.
                    list.Add(new lorAccountGroup
                    {
                        ID = r.GetInt32(0),
                        Code = r.GetInt32(0).ToString(),
                        Name = r.IsDBNull(1) ? string.Empty : r.GetString(1),
                        CreditLimit = r.GetDecimal(2),
                        PayTermsID = r.GetInt32(3),
                        FinChargeID = r.GetInt32(4)
                    });
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// A filter that is not an rrTableQuery becomes null; order, query and record are never
        /// read.
        /// </summary>
        public override object Select(object filter, object order, string key, string param)
        {
            return Select(filter as rrTableQuery, null, key, param);
        }

        public override void Post(object record, string key, string param)
        {
            throw new System.NotSupportedException();
        }
    }
}
