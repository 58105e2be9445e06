/*
 * Reads license key data straight from SQL Server tables and catalog views. ReadKeyRecord makes
 * sure the RR_AppKey table exists, then gathers into a KeyRecord the creation times of the table
 * and two of its constraints, plus the database name. LoadLicenseKeys reads every key code from
 * RR_AppKey and MELDADEX_SUBSCRIPTION on its first call and answers later calls from a static
 * cache keyed by product id. ClearCache drops that cache so the next call reloads it.
 * GetKeyVersionData fetches the Version and ExtData row stored under id 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;

namespace MELDADEX.ProdLicense.Rules
{
	class KeyDB
	{
        /// <summary>
        /// Maps a product id to its codes grouped by license type, and null means not loaded yet.
        /// It is static, so every caller in the process shares it until ClearCache runs.
        /// </summary>
        private static Dictionary<int, Dictionary<EnumLicenseType, IEnumerable<string>>> _Cache = null;

        /// <summary>
        /// Returns null when the catalog query finds no user table named RR_APPKEY. Otherwise
        /// CreatedTicks is always set, while DatabaseName, PrimaryKeyTicks and VersionDefaultTicks
        /// keep their defaults when their matching row is not found.
        /// </summary>
        public static KeyRecord ReadKeyRecord(SqlConnection con)
        {
            int col0_datetime = 0;
            int col1_type = 0;
            int col2_name = 0;
            bool find = false;
            KeyRecord ds = null;
            string type;
            string name;

            bool @base;
            string scr = "";
            SqlCommand cmd = null;
            int c = 0;
            try
            {
                // Asks whether RR_AppKey exists as a user table. Any error in this probe is
                // treated the same as the table being absent.
                scr = "select case when exists((select* from dbo.sysobjects where id = object_id('[dbo].[RR_AppKey]') AND type in (N'U'))) then 1 else 0 end";
                cmd = new SqlCommand(scr, con);
                c = (int) cmd.ExecuteScalar();
                @base = c == 1;
            }
            catch (Exception)
            {
                @base = false;
            }
            // Creating the table comes before the catalog read below, so a first run on a database
            // without the table can still yield a record.
            if (!@base)
                docDataKey.InitAppKeyDatabase();

            using (SqlCommand command = con.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = "SELECT * FROM sys.objects WHERE object_id = OBJECT_ID('[dbo].[RR_APPKEY]') AND type in (N'U')";
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // These ordinals come from a SELECT * over sys.objects. They are reused
                        // for the child-object query further down, which selects the same columns
                        // from the same view.
                        col0_datetime = reader.GetOrdinal("create_Date");
                        col1_type = reader.GetOrdinal("type");
                        col2_name = reader.GetOrdinal("name");
                        ds = new KeyRecord();
                        ds.CreatedTicks = reader.GetDateTime(col0_datetime).Ticks;
                    }
                }

                find = ds != null;
                if (find)
                {
                    // Only DBNAME is read from this row, and the other columns are ignored.
                    command.CommandText = "SELECT DB_ID() AS DBID, DB_NAME() AS DBNAME, HOST_ID() AS HOSTID, HOST_NAME() AS HOSTNAME";
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            ds.DatabaseName = reader.GetString(reader.GetOrdinal("DBNAME"));
                    }

                    // Lists objects whose parent is RR_APPKEY, such as constraints. It keeps the
                    // creation time of the primary key and of the Version default, matched by type
                    // code and exact trimmed name.
                    command.CommandText = "SELECT * FROM sys.objects WHERE parent_object_id = OBJECT_ID('[dbo].[RR_APPKEY]')";
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            type = reader.GetString(col1_type).Trim();
                            name = reader.GetString(col2_name).Trim();
                            if (type == "PK" && name == "PK_RR_APPKEY")
                            {
                                ds.PrimaryKeyTicks = reader.GetDateTime(col0_datetime).Ticks;
                            }
                            else if (type == "D" && name == "DF_RR_APPKEY_VERSION")
                            {
                                ds.VersionDefaultTicks = reader.GetDateTime(col0_datetime).Ticks;
                            }
                        }
                    }
                }
            }
            return ds;
        }

        public static void ClearCache()
        {
            _Cache = null;
        }

        /// <summary>
        /// Returns the per-type code lists for one product. An unknown product gets a dictionary
        /// with a single None entry holding an empty array, which is stored in the cache too, so
        /// callers can always enumerate the result. Example: product 5 with perpetual codes A, B
        /// and subscription code C yields {Perpetual: [A, B], Subscription: [C]}.
        /// </summary>
        public static Dictionary<EnumLicenseType, IEnumerable<string>> LoadLicenseKeys(SqlConnection con, int product)
        {
            Dictionary<EnumLicenseType, IEnumerable<string>> list;

            // After the first load the database is not queried again until ClearCache resets the
            // field.
            if (_Cache != null)
            {
                if (!_Cache.ContainsKey(product))
                    _Cache[product] = new Dictionary<EnumLicenseType, IEnumerable<string>>() { { EnumLicenseType.None, new string[0] { } } };

                list = _Cache[product];
                return list;
            }

            _Cache = new Dictionary<int, Dictionary<EnumLicenseType, IEnumerable<string>>>();

            // The cache is filled from the database on the first call.
            Action<SqlDataReader, EnumLicenseType> parse = delegate(SqlDataReader reader, EnumLicenseType licType)
            {
                List<KeyValuePair<int,string>> _rows = new List<KeyValuePair<int,string>>();
                // Subscription rows carry the product in Product_ID and perpetual rows carry it in
                // ID. The Code column is read the same way for both.
                string col_id = licType == EnumLicenseType.Subscription ? "Product_ID" : "ID";
                int int_reader_0;

                while (reader.Read())
                {
                    int_reader_0 = Convert.ToInt32(reader[col_id]);
                    _rows.Add(new KeyValuePair<int, string>(int_reader_0, Convert.ToString(reader["Code"])));
                }

                // Organize the array values
                var _prodGrp = _rows.GroupBy(x => x.Key);
                EnumLicenseType _licType = licType;
                // Each group holds one product's codes from this table. A group with key 30429 or
                // 30428 switches _licType to Subscription, and the variable is not reset for the
                // groups after it in the same pass.
                foreach (var _prod in _prodGrp)
                {
                    if (_prod.Key == 30429 || _prod.Key == 30428)
                        _licType = EnumLicenseType.Subscription;

                    Dictionary<EnumLicenseType, IEnumerable<string>> _codeByType = new Dictionary<EnumLicenseType, IEnumerable<string>>();
                    // The codes come from the in-memory row list, so closing the reader afterwards
                    // does not affect the lazily selected values.
                    _codeByType[_licType] = _prod.ToArray().Select(x => x.Value);

                    // A product seen for the first time takes the new dictionary as it is. For a
                    // product already loaded by the perpetual pass, the subscription list is
                    // merged in, and codes of a type it already has are appended with Concat.
                    if (!KeyDB._Cache.ContainsKey(_prod.Key))
                    {
                        KeyDB._Cache[_prod.Key] = _codeByType;
                        continue;
                    }

                    foreach (KeyValuePair<EnumLicenseType, IEnumerable<string>> l in _codeByType)
                    {
                        if (KeyDB._Cache[_prod.Key].ContainsKey(l.Key))
                            KeyDB._Cache[_prod.Key][l.Key] = KeyDB._Cache[_prod.Key][l.Key].Concat(l.Value);
                        else
                            KeyDB._Cache[_prod.Key][l.Key] = l.Value;
                    }
                }
            };

            // The IF EXISTS guard makes the batch return no result set when the table is missing,
            // so the reader has no rows and parse adds nothing. Only ids above 0 are read, which
            // leaves row 0 to GetKeyVersionData.
            const string Cmd = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[RR_AppKey]')
                AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                    Select ID,Code From RR_AppKey where ID>0";

            const string CmdSub = @"IF EXISTS(SELECT * FROM DBO.SYSOBJECTS WHERE ID=OBJECT_ID(N'[MELDADEX_SUBSCRIPTION]')
                AND OBJECTPROPERTY(ID, N'IsUserTable')= 1)
                SELECT PRODUCT_ID,Code From MELDADEX_SUBSCRIPTION where PRODUCT_ID>0";

            using (var cmd = con.CreateCommand())
            {
                cmd.CommandText = Cmd;
                // Each reader is closed before the next ExecuteReader on the same connection,
                // because a connection without multiple active result sets accepts only one open
                // reader.
                var rdr = cmd.ExecuteReader();
                parse(rdr, EnumLicenseType.Perpetual); // Perp
                rdr.Close();

                cmd.CommandText = CmdSub;
                rdr = cmd.ExecuteReader();
                parse(rdr, EnumLicenseType.Subscription); // Sub
                rdr.Close();
            }

            // Also covers a first call for a product that has no rows in either table.
            if (!KeyDB._Cache.ContainsKey(product))
                KeyDB._Cache[product] = new Dictionary<EnumLicenseType, IEnumerable<string>>() { { EnumLicenseType.None, new string[0] { } } };

            list = KeyDB._Cache[product];

            return list;
        }

        public static DataSet GetKeyVersionData(SqlConnection con)
        {
            // This uses the single ID 0 row of RR_AppKey if there is exactly one. Otherwise it
            // uses the single Product_ID 0 row of MELDADEX_SUBSCRIPTION. If neither exists, the
            // DataSet has no tables.
            const string Cmd = @"
                        IF (EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey'))
                        BEGIN
                         IF ((SELECT COUNT(*) From RR_AppKey WHERE(ID = 0)) = 1 )
                         BEGIN
                          SELECT Version, ExtData From RR_AppKey WHERE(ID = 0);
                         END
                         ELSE BEGIN
                          IF (EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION'))
                          BEGIN
                           IF ((SELECT COUNT(*) From MELDADEX_SUBSCRIPTION WHERE(Product_ID = 0)) = 1 )
                           BEGIN
                            SELECT Version, ExtData From MELDADEX_SUBSCRIPTION WHERE(Product_ID = 0);
                           END
                          END
                         END
                        END
                        ELSE BEGIN
                            IF (EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'MELDADEX_SUBSCRIPTION'))
                            BEGIN
                             IF ((SELECT COUNT(*) From MELDADEX_SUBSCRIPTION WHERE(Product_ID = 0)) = 1 )
                             BEGIN
                              SELECT Version, ExtData From MELDADEX_SUBSCRIPTION WHERE(Product_ID = 0);
                             END
                            END
                        END";
            try
            {
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = Cmd;
                    var ad = new SqlDataAdapter(cmd);
                    var ds = new DataSet();
                    // Fill adds a table only when the batch reaches one of its SELECT statements.
                    // Any error is swallowed and null is returned, so callers must tell null
                    // (failure) apart from an empty DataSet (no version row).
                    ad.Fill(ds);
                    return ds;
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
