/*
 * Loads and saves the central-mode settings kept as XML in the ConfigurationExt table, and reads
 * store lists for the central database. One shared instance serves every caller. ConnectionString
 * must be set on it before any call, because each method opens its own connection with it.
 * GetMELDADEXCentralModel parses the XML once and caches the model. SetMELDADEXCentralModel
 * rewrites the four settings in the stored XML and replaces the cache. Both read the XML through
 * ReadConfigurationXml.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.Data.Models;
using MELDADEX.Framework.Structural.Data;

namespace MELDADEX.Central.Data.Managers
{
    /// <summary>
    /// Reads and writes the central database's own settings and store lists.
    /// </summary>
    public class MELDEZODataManager : IRMHDataManager
    {
        #region [singleton]
        /// <summary>
        /// Built on the first read of Instance and reused afterwards, so every caller shares one
        /// ConnectionString and one cached model.
        /// </summary>
        private static MELDEZODataManager instance;
        public static MELDEZODataManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDEZODataManager();
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Null until the first successful read or write of the settings.
        /// </summary>
        private MELDADEXCentralModel centralModel;

        public string ConnectionString { get; set; }

        /// <summary>
        /// The central-mode settings; read from the database on the first call or when forceReload
        /// is set, else the last ones read or written.
        /// </summary>
        public async Task<MELDADEXCentralModel> GetMELDADEXCentralModel(bool forceReload)
        {
            if (centralModel != null && !forceReload)
            {
                return centralModel;
            }
            var xml = await ReadConfigurationXml();
            // With no row or a blank XmlData, root is null and every cast gives null, so both URLs
            // come back null and both flags false. A flag is true only for the exact text "1";
            // "0", "true" or a missing element all read as false.
            var root = xml?.Root;
            centralModel = new MELDADEXCentralModel
            {
                CentralMode = (string)root?.Element("CentralMode") == "1",
                ServerURL = (string)root?.Element("ServerURL"),
                HubURL = (string)root?.Element("HubURL"),
                IsForceUpdate = (string)root?.Element("IsForceUpdate") == "1",
            };
            return centralModel;
        }

        /// <summary>
        /// Writes the model into the ConfigurationExt XML, keeping its other elements; adds the row
        /// when there is none.
        /// </summary>
        public async Task SetMELDADEXCentralModel(MELDADEXCentralModel model)
        {
            var xml = await ReadConfigurationXml();
            var isNew = xml == null;
            // With no stored document, a new one with a Configuration root is built, and isNew
            // turns the write below into an INSERT.
            xml = xml ?? new XDocument(new XElement("Configuration"));
            // SetElementValue adds a missing element and replaces an existing one. A null URL
            // removes its element, which then reads back as null. Elements other than these four
            // stay as they were.
            xml.Root.SetElementValue("CentralMode", model.CentralMode ? "1" : "0");
            xml.Root.SetElementValue("ServerURL", model.ServerURL);
            xml.Root.SetElementValue("HubURL", model.HubURL);
            xml.Root.SetElementValue("IsForceUpdate", model.IsForceUpdate ? "1" : "0");
            using (var conn = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
            using (var cmd = RHSqlConnectionHelper.CreateCommand(conn))
            {
                cmd.CommandText = isNew
                    ? "INSERT INTO ConfigurationExt (XmlData) VALUES (@xmlData)"
                    : "UPDATE ConfigurationExt SET XmlData = @xmlData";
                cmd.Parameters.AddWithValue("@xmlData", xml.ToString(SaveOptions.DisableFormatting));
                await conn.OpenAsync();
                await cmd.ExecuteNonQueryAsync();
            }
            // Set only after the write succeeds; if the write throws, the cache keeps its earlier
            // value.
            centralModel = model;
        }

        public Task<List<int>> GetActiveStores()
        {
            return StoreListHelper.GetStoreList(ConnectionString);
        }

        /// <summary>
        /// The stores that hold the row of the global catalog with this table and SyncGuid.
        /// </summary>
        public async Task<List<int>> GetCurrentStoresOfGCEntity(string tableName, string syncGuid)
        {
            var storeList = new List<int>();
            using (var conn = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
            using (var cmd = RHSqlConnectionHelper.CreateCommand(conn))
            {
                // Only rows with IsActive = 1 count; an unknown table or SyncGuid gives an empty
                // list.
                cmd.CommandText = "SELECT StoreId FROM GlobalCatalog WHERE TableName = @tableName AND SyncGuid = @syncGuid AND IsActive = 1";
                cmd.Parameters.AddWithValue("@tableName", tableName);
                cmd.Parameters.AddWithValue("@syncGuid", syncGuid);
                await conn.OpenAsync();
                using (var reader = await cmd.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        storeList.Add(reader.GetInt32(0));
                    }
                }
            }
            return storeList;
        }

        private async Task<XDocument> ReadConfigurationXml()
        {
            using (var conn = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
            using (var cmd = RHSqlConnectionHelper.CreateCommand(conn))
            {
                // The CAST makes the scalar come back as a string. ExecuteScalar takes the first
                // column of the first row and gives null when there is no row. A null or
                // whitespace value gives null here, and malformed XML makes XDocument.Parse throw.
                cmd.CommandText = "SELECT CAST(XmlData AS NVARCHAR(MAX)) FROM ConfigurationExt";
                await conn.OpenAsync();
                var value = await cmd.ExecuteScalarAsync() as string;
                return string.IsNullOrWhiteSpace(value) ? null : XDocument.Parse(value);
            }
        }
    }
}
