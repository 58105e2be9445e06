using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using MELDADEX.Communication.Core.Base;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using Newtonsoft.Json;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The database of the net48 tests, made once on the SQL Server stand-in from the central
    /// schema (whose tables a store has too): store 11 in central mode, stores 11 and 12 listed.
    /// The job holder these programs write to is a single one for the process, so they share it.
    /// </summary>
    public static class StoreDatabase
    {
        private static readonly Lazy<string> connectionString = new Lazy<string>(Create);

        public static string ConnectionString => connectionString.Value;

        public static void Execute(string sql)
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The jobs queued for the store, once the holder has written at least one.
        /// </summary>
        public static List<BusinessObject> Holder(int storeId)
        {
            for (var i = 0; i < 100; i++)
            {
                var jobs = new List<BusinessObject>();
                using (var conn = new SqlConnection(ConnectionString))
                {
                    conn.Open();
                    using (var reader = new SqlCommand($"SELECT Job FROM CentralHolderUpstream WHERE StoreID = {storeId}", conn).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            jobs.Add(JsonConvert.DeserializeObject<BusinessObject>(JsonConvert.DeserializeObject<DataRootObject>(DataStringHelper.Decompress(reader.GetString(0))).Data));
                        }
                    }
                }
                if (jobs.Count > 0)
                {
                    return jobs;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("No job in the holder.");
        }

        private static string Create()
        {
            var database = "RMHStoreSync_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var conn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=master;User ID=sa;Password=MELDADEX;"))
            {
                conn.Open();
                new SqlCommand($"CREATE DATABASE [{database}]", conn).ExecuteNonQuery();
                conn.ChangeDatabase(database);
                var script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MELDADEXCentral.sql"));
                foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline).Where(o => !string.IsNullOrWhiteSpace(o)))
                {
                    new SqlCommand(batch, conn).ExecuteNonQuery();
                }
                new SqlCommand(@"INSERT INTO Configuration (StoreID) VALUES (11);
                    INSERT INTO ConfigurationExt (XmlData) VALUES ('<Configuration><CentralMode>1</CentralMode></Configuration>');
                    INSERT INTO Store (ID, Name) VALUES (11, 'North'), (12, 'South');", conn).ExecuteNonQuery();
            }
            return $"Data Source=127.0.0.1;Initial Catalog={database};User ID=sa;Password=MELDADEX;";
        }
    }
}
