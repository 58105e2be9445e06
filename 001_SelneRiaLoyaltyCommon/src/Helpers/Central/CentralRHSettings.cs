/*
 * Keeps per-machine settings in an XML file under the common application data folder, and settings
 * shared by all registers in a SQL Server table named RH0_sys. Every XML read or write goes
 * through one static cached XmlDocument. It is loaded on first use, and if the file is missing it
 * is created holding only an empty root. Every write saves the whole document back at once.
 * Connection fields live in the database section and are combined into ConnectionString, which the
 * SQL helpers use after a SELECT 1 check. Shared values are serialized to JSON, encrypted, and
 * stored after RH0_sys is created or its schema upgraded.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Resources;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Xml;

using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Http;
using Microsoft.Win32;
using SelneRia.POS.Core.Shared;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Common.Helpers.Central
{
    /// <summary>
    /// Every member is static, so all callers in the process share one configuration document. Once
    /// loaded it is never reread, so edits made to the file by another process are not seen and are
    /// overwritten by the next save.
    /// </summary>
    public class CentralRHSettings
    {
        /// <summary>
        /// ConfigFolderName and ConfigFilePath join the common application data folder, then
        /// CONFIG_FILE_RH_PATH, then CONFIG_FILE_REL_PATH, then this file name.
        /// </summary>
        const string CONFIG_FILE_NAME = "MELDADEX.Central.config";
        const string CONFIG_FILE_REL_PATH = @"MELDADEX Central Manager";
        const string CONFIG_FILE_RH_PATH = @"SelneRia";
        const string APPLICATION = "MELDADEXCentralServer";
        const string CONFIG_ROOT = "configuration";
        /// <summary>
        /// InsertMissingNode uses this to split a section path such as "a/b" into nested elements.
        /// The lookups splice the same path straight into XPath, where "/" is also the step
        /// separator, so nested sections resolve the same way when written and when read.
        /// </summary>
        const string CONFIG_SECTION_PATH_SEPARATOR = @"/";
        /// <summary>
        /// A setting is stored either as an attribute on its section element or as an item element
        /// carrying key and value attributes; GetAttributeForKey tries them in that order.
        /// </summary>
        const string CONFIG_ITEM_ELEMENT_NAME = "item";
        const string CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME = "key";
        const string CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME = "value";
        const string ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// This section holds the connection fields and RegisterID. GetValueForConnectionString
        /// also reads a whole connection string from its "value" key.
        /// </summary>
        const string STORE_CONNECTION_GROUP = "database";
        const string CONNECTION_STRING_SERVER = "server";
        const string CONNECTION_STRING_DATABASE = "name";
        const string CONNECTION_STRING_USER = "user";
        const string CONNECTION_STRING_PASSWORD = "password";
        const string CONNECTION_STRING_TIMEOUT = "timeout";
        const string CONNECTION_USE_TRUSTED = "useTrusted";
        const string REGISTER_ID = "RegisterID";
        const string APP_NAME = "MELDADEXCentral";

        //; central SQL tables
        public const string SYS_TABLE_SCHEMA = @"
        (
        [id] [int] IDENTITY(1,1) NOT NULL,
        [Variable] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
        [Value] [varchar](MAX) COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
        [LongValue] [text] COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
        CONSTRAINT [PK_RH0_sys] PRIMARY KEY CLUSTERED 
        ([id] ASC )) ON [PRIMARY]
        ";
        /// <summary>
        /// Null until the first Get or Set call loads it through GetConfiguration. Every static
        /// accessor shares it, and SaveConfiguration writes it back in full.
        /// </summary>
        private static XmlDocument _configDoc = null;

        const string REGISTER_GROUP = "register";
        const string APP_SETTINGS = "Settings";
        const string LANGUAGE = "language";
        private static readonly string _systemString = string.Empty;
        private static readonly byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

        /// <summary>
        /// Reads the language key of the Settings section. A missing, empty or "0" value yields
        /// "en-us"; any other text is returned as stored, without validation. The setter writes and
        /// saves the file immediately.
        /// </summary>
        public static string Culture
        {
            get
            {
                var culture = GetValue(APP_SETTINGS, LANGUAGE);
                return string.IsNullOrEmpty(culture) || culture == "0" ? "en-us" : culture;
            }
            set { SetValue(APP_SETTINGS, LANGUAGE, value); }
        }
        #region G2

        #region config file
        //////////////////////////
        // config file
        //////////////////////////
        public static string ConfigFilePath { get { return Path.Combine(ConfigFolderName, CONFIG_FILE_NAME); } }
        public static string ConfigFolderName
        {
            get
            {
                string sRelativePath = CONFIG_FILE_REL_PATH;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CONFIG_FILE_RH_PATH, sRelativePath);
            }
        }
        /// <summary>
        /// Called only when the file is missing. It makes the folder, creates the file, adds an
        /// access rule, and writes an XML declaration with an empty configuration root so
        /// XmlDocument.Load has a root element to parse. It returns the open stream, which the
        /// caller must close.
        /// </summary>
        private static FileStream CreateConfigFile()
        {
            FileStream configDoc = null;
            var configFilePath = ConfigFilePath;

            if (File.Exists(configFilePath))
            {
                // Guards against File.Create, which would truncate an existing file.
                throw new Exception("Creating configuration file when one already exists");
            }

            // make sure the folder exists
            var configFolderName = ConfigFolderName;
            if (!Directory.Exists(configFolderName))
            {
                Directory.CreateDirectory(configFolderName);
            }

            // create the file and set permission so all users have read/write access
            configDoc = File.Create(configFilePath);

            FileSecurity fSecure = File.GetAccessControl(configFilePath);
            SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            fSecure.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));
            File.SetAccessControl(configFilePath, fSecure);

            // add the root section of the document and save
            var xmlContents = string.Format(@"<?xml version=""1.0"" encoding=""utf-8"" ?><{0} />", CONFIG_ROOT);
            var bytes = Encoding.UTF8.GetBytes(xmlContents);
            configDoc.Write(bytes, 0, bytes.Length);
            configDoc.Flush();
            // Rewinds the stream so the caller's Load reads the document just written instead of
            // starting at the end and finding nothing.
            configDoc.Position = 0;
            return configDoc;
        }

        /// <summary>
        /// Runs before every load of an existing file and adds the Everyone full-control allow rule
        /// again. A failure to change the ACL is swallowed, so reading the file still proceeds.
        /// </summary>
        private static void UpdateConfigSecurity()
        {
            string configFilePath = ConfigFilePath;

            if (File.Exists(configFilePath))
            {
                FileSecurity fSecure = File.GetAccessControl(configFilePath);
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                AuthorizationRuleCollection rules = fSecure.GetAccessRules(true, true, typeof(NTAccount));
                try
                {
                    fSecure.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(configFilePath, fSecure); 
                }
                catch (Exception) {
                    //showing that app doesn't have SetAccessControl permissions but yet logs data in config file
                    //it's in edge case when installing RH in programs files folder 
                }
               
            }
        }

        /// <summary>
        /// Replaces _configDoc with a fresh document and loads it from disk. An existing file is
        /// opened after its access rule is refreshed; a missing one is created only when
        /// createIfMissing is true, and otherwise FileNotFoundException is thrown. Every caller in
        /// this class passes true, so the first access creates the file. The stream is closed on
        /// every path, including when Load throws on malformed XML.
        /// </summary>
        private static XmlDocument GetConfiguration(bool createIfMissing)
        {
            //initialize the xml doc
            string configFilePath = ConfigFilePath;
            _configDoc = new XmlDocument();

            FileStream configDoc = null;
            try
            {
                if (File.Exists(ConfigFilePath))
                {
                    UpdateConfigSecurity();
                    configDoc = File.Open(configFilePath, FileMode.Open);
                }
                else if (createIfMissing)
                {
                    configDoc = CreateConfigFile();
                }
                else
                {
                    throw new FileNotFoundException("Can not locate configuration file", configFilePath);
                }
                _configDoc.Load(configDoc);
            }
            finally
            {
                if (configDoc != null)
                {
                    configDoc.Close();
                }
            }
            return _configDoc;
        }
        /// <summary>
        /// Overwrites the file with the whole cached document, so each call persists all pending
        /// changes, including empty elements added by InsertMissingNode.
        /// </summary>
        private static void SaveConfiguration()
        {
            string configFilePath = ConfigFilePath;
            _configDoc.Save(configFilePath);
        }
        private static XmlAttribute GetAttributeForKey(XmlDocument configDoc, string section, string attributeName)
        {
            XmlAttribute attribute = null;
            XmlNode node = GetNodeBySection(configDoc, section, attributeName);
            if (node != null) { attribute = node.Attributes[attributeName]; }
            if (attribute == null)
            {
                XmlNode item = configDoc.SelectSingleNode(string.Format("/{0}/{1}/{2}[@{3}='{4}']", CONFIG_ROOT, section, CONFIG_ITEM_ELEMENT_NAME, CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME, attributeName));
                if (item != null) { attribute = item.Attributes[CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME]; }
            }
            return attribute;
        }
        private static XmlNode GetNodeForKey(XmlDocument configDoc, string section)
        {
            string xpath = string.Format("/{0}/{1}", CONFIG_ROOT, section);
            return configDoc.SelectSingleNode(xpath);
        }
        /// <summary>
        /// Returns the first element matching /configuration/section, or null when the section is
        /// absent.
        /// </summary>
        private static XmlNode GetNodeBySection(XmlDocument configDoc, string section, string attributeName)
        {
            string xpath = string.Format("/{0}/{1}", CONFIG_ROOT, section);
            return configDoc.SelectSingleNode(xpath);
        }
        /// <summary>
        /// Reads repeated values stored as child elements named value inside the matching items,
        /// and returns their inner text in document order. SetValue writes a value attribute rather
        /// than child elements, so keys written through SetValue are not returned here. An
        /// unmatched key gives an empty list.
        /// </summary>
        private static List<string> GetValueListForKey(XmlDocument configDoc, string section, string key)
        {
            List<string> valuesList = new List<string>();
            string xpath = string.Format("/{0}/{1}/{2}[@{3}='{4}']/{5}", CONFIG_ROOT, section, CONFIG_ITEM_ELEMENT_NAME, CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME, key, CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME);
            XmlNodeList nodes = configDoc.SelectNodes(xpath);
            if (nodes == null) { return new List<string>(); }
            for (int i = 0; i < nodes.Count; i++)
            {
                valuesList.Add(nodes[i].InnerText);
            }
            return valuesList;
        }
        /// <summary>
        /// Creates each missing element along sectionPath, then appends a new item element with its
        /// key attribute set but no value attribute yet, and saves. For "a/b" and key "k" on a
        /// document holding only the root, it adds a, then b inside a, then an item with key "k"
        /// inside b. Existing elements are reused by first match. An empty path, or one made only
        /// of separators, creates nothing and returns null.
        /// </summary>
        private static XmlNode InsertMissingNode(XmlDocument configDoc, string sectionPath, string key)
        {
            //traverse the tree logging missing nodes
            var pathNodes = sectionPath.Split(new string[] { CONFIG_SECTION_PATH_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
            var xpath = string.Format("/{0}", CONFIG_ROOT);
            // Requires the configuration root, which CreateConfigFile writes into new files.
            // Without it the first AppendChild would have no parent to append to.
            var parentNode = configDoc.SelectSingleNode(string.Format("/{0}", CONFIG_ROOT));
            XmlNode childNode = null;
            foreach (var pathNode in pathNodes)
            {
                xpath = xpath + CONFIG_SECTION_PATH_SEPARATOR + pathNode;
                // The XPath grows by one segment per loop, e.g. /configuration/a and then
                // /configuration/a/b, so each lookup checks exactly the next level of the chain.
                childNode = configDoc.SelectSingleNode(xpath);
                if (childNode == null)
                {
                    //this node does not exist and is required
                    //add node
                    childNode = configDoc.CreateElement(pathNode);
                    parentNode.AppendChild(childNode);
                }
                parentNode = childNode;
            }

            //the example path didn't exist
            //add the item element with the key attribute and empty value
            XmlAttribute attKey = null;
            XmlNode attValue = null;
            if (childNode != null)
            {
                //there was some required tree insertion so we need to add the item element
                attValue = configDoc.CreateElement(CONFIG_ITEM_ELEMENT_NAME);
                childNode.AppendChild(attValue);

                //then add the key attribute with the parameter value
                attKey = configDoc.CreateAttribute(CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME);
                attKey.Value = key;
                attValue.Attributes.Append(attKey);
            }

            //save configuration updates 
            SaveConfiguration();

            // The returned item has already been saved without a value attribute.
            // InsertMissingAttribute adds that attribute, and the caller's assignment and second
            // save persist it.
            return attValue;
        }
        /// <summary>
        /// Adds an empty value attribute to the item created by InsertMissingNode and returns it
        /// without saving; SetValue and Set assign the text and then save. A null result, meaning
        /// the path created no item, makes those callers return without writing.
        /// </summary>
        private static XmlAttribute InsertMissingAttribute(XmlDocument configDoc, string sectionPath, string key)
        {
            XmlAttribute attribute = null;
            XmlNode attKey = InsertMissingNode(configDoc, sectionPath, key);
            if (attKey != null)
            {
                //the example path didn't exist
                //add the item element with the key attribute and empty value
                attribute = configDoc.CreateAttribute(CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME);
                attKey.Attributes.Append(attribute);
            }
            return attribute;
        }
        #endregion

        #region central sql data table schemas

        /// <summary>
        /// Called before every RH0_sys read, write and delete. It creates the table from
        /// SYS_TABLE_SCHEMA when TableExists reports it missing, and otherwise applies
        /// CheckSysSchema20. Nothing happens when the connection test fails. TableExists also
        /// answers false on any error, so a failed check leads to a CREATE TABLE attempt, whose
        /// failure ExecuteNonQuery swallows.
        /// </summary>
        private static void CreateOrCheckSysTable()
        {
            string strConnection = ConnectionString;

            // does table exist? if so, is schema correct 
            if (TestDBConnection())
            {
                if (!TableExists("RH0_sys"))
                {
                    CreateTable(SYS_TABLE_SCHEMA, "RH0_sys");
                }
                else
                {
                    CheckSysSchema20();
                }
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds ConnectionString from the settings, rejects it when the server or database name
        /// is empty, and runs SELECT 1 on a new connection. It returns true only if the scalar
        /// comes back as "1". An open failure, an unparsable connection string or any other
        /// exception gives false. Each call costs a full connection round trip.
        /// </summary>
        private static bool TestDBConnection()
        {
            string connStr = ConnectionString;
            try
            {
                if (String.IsNullOrEmpty(connStr)) return false;
                var builder = new SqlConnectionStringBuilder(connStr);
                if (builder.DataSource == "") return false;
                if (builder.InitialCatalog == "") return false;
                string retStr = ExecuteScalar("SELECT 1");
                return (retStr != null && retStr.Equals("1"));
            }

            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the same checks as the private overload, but to a caller-supplied connection
        /// string, and disposes the connection before returning.
        /// </summary>
        public static bool TestDBConnection(string connStr)
        {
            try
            {
                if (String.IsNullOrEmpty(connStr)) return false;
                var builder = new SqlConnectionStringBuilder(connStr);
                if (builder.DataSource == "") return false;
                if (builder.InitialCatalog == "") return false;
                string retStr;
                using (SqlConnection conn = new SqlConnection(connStr))
                {
                    retStr = ExecuteScalar(conn, "SELECT 1");
                }
                return (retStr != null && retStr.Equals("1"));
            }

            catch
            {
                return false;
            }
        }
        private static string DropDboPrefix(string oName)
        {
            return oName.Replace("[dbo].", "");
        }

        /// <summary>
        /// Takes the first two characters of ServerVersion as the major number, so "15.00.2000"
        /// gives 15. "8.00.194" gives "8.", which fails to convert and returns 0, as do null or
        /// shorter strings. TableExists only compares the result with 8, so any single-digit
        /// version reads dbo.sysobjects.
        /// </summary>
        private static int GetServerMajorVersion(string serverVersionString)
        {
            try
            {
                return Convert.ToInt32(serverVersionString.Substring(0, 2));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads the first column of the first matching catalog row, which holds the object name in
        /// both sys.tables and dbo.sysobjects, and compares it with tblName using an exact,
        /// case-sensitive match. "[dbo].RH0_sys" is reduced to "RH0_sys" and queried as
        /// "[dbo].[RH0_sys]". An empty name, a failed connection test or any exception gives false.
        /// </summary>
        private static bool TableExists(string tblName)
        {
            string strConnection = ConnectionString;
            tblName = DropDboPrefix(tblName);
            try
            {
                if (tblName != "")
                {
                    if (TestDBConnection())
                    {
                        SqlConnection conn = new SqlConnection(strConnection);
                        SqlCommand cmd = new SqlCommand();
                        string sCommand = string.Empty;
                        conn.Open();
                        if (GetServerMajorVersion(conn.ServerVersion) > 8)
                        {
                            sCommand = "SELECT * FROM sys.tables WHERE object_id = OBJECT_ID(@ObjectName)";
                        }
                        else
                        {
                            sCommand = "SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(@ObjectName)";
                        }
                        cmd.Connection = conn;
                        cmd.CommandText = sCommand;
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandTimeout = Timeout;
                        cmd.Parameters.AddWithValue("@ObjectName", string.Format("[dbo].[{0}]", tblName));
                        string ssCheck = (string)cmd.ExecuteScalar();
                        conn.Close();
                        if (ssCheck == tblName)
                        {
                            return true;
                        }
                        return false;

                    }
                    else { return false; }
                } return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Prefixes the name with [dbo]. and puts the column list on the next line, e.g. CREATE
        /// TABLE [dbo].RH0_sys followed by SYS_TABLE_SCHEMA. Returns false instead of throwing when
        /// the statement fails.
        /// </summary>
        private static bool CreateTable(string sql, string tblName)
        {
            string strConnection = ConnectionString;
            tblName = DropDboPrefix(tblName);
            return ExecuteNonQuery(string.Format(@"CREATE TABLE [dbo].{1}{0}{2}", Environment.NewLine, tblName, sql));
        }
        /// <summary>
        /// Uses a new connection built from ConnectionString, which is disposed after the call.
        /// </summary>
        private static string ExecuteScalar(string sql)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                return ExecuteScalar(conn, sql);
            }
        }
        /// <summary>
        /// Opens the connection only when it is not already open, then returns the first cell of
        /// the result as text. A SQL error, or a null result whose ToString call throws, yields ""
        /// rather than null. A failure to open the connection is thrown to the caller.
        /// </summary>
        private static string ExecuteScalar(SqlConnection conn, string sql)
        {
            bool wasClosed = false;
            if (conn.State != System.Data.ConnectionState.Open)
            {
                wasClosed = true;
                conn.Open();
            }

            SqlCommand command = new SqlCommand(sql, conn);
            try
            {
                return command.ExecuteScalar().ToString();
            }
            catch
            {
                return "";
            }
            finally
            {
                if ((conn.State != System.Data.ConnectionState.Open) && (wasClosed))
                { conn.Close(); }
            }
        }

        private static bool ExecuteNonQuery(string sql)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                return ExecuteNonQuery(conn, sql);
            }
        }

        /// <summary>
        /// Always closes and reopens the connection, runs the command with the configured Timeout,
        /// and closes it again in finally, so a connection the caller had open comes back closed.
        /// True means the statement ran without error.
        /// </summary>
        private static bool ExecuteNonQuery(SqlConnection conn, string commandText)
        {
            try
            {
                if (conn.State == System.Data.ConnectionState.Open) { conn.Close(); }
                conn.Open();
                SqlCommand command = new SqlCommand(commandText, conn);
                command.CommandTimeout = Timeout;
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Upgrades an existing RH0_sys in two independent steps, each after its own connection
        /// test. When LongValue is missing it widens Value to varchar(MAX) and adds LongValue. When
        /// SyncGUID is missing it adds it as a NOT NULL column defaulting to newid(), which fills
        /// existing rows. Each check casts the first INFORMATION_SCHEMA cell, the catalog name, and
        /// treats a null result as an absent column. Errors are not caught here; they surface
        /// through the sys table methods' own handlers.
        /// </summary>
        private static void CheckSysSchema20()
        {
            string strConnection = ConnectionString;
            if (TestDBConnection())
            {
                SqlConnection conn = new SqlConnection(strConnection);
                SqlCommand cmdCheck
                    = new SqlCommand(@"select * FROM INFORMATION_SCHEMA.COLUMNS where table_name = 'RH0_sys' AND COLUMN_NAME='LongValue'", conn);
                conn.Open();
                if ((string)cmdCheck.ExecuteScalar() == null)
                {
                    // table requires a schema update for large key values

                    SqlCommand cmdAlter0 = new SqlCommand(@"ALTER TABLE [dbo].[RH0_sys]
        							ALTER COLUMN [Value] [varchar](MAX) COLLATE SQL_Latin1_General_CP1_CI_AS NULL", conn);
                    cmdAlter0.ExecuteNonQuery();
                    SqlCommand cmdAlter1 = new SqlCommand(@"ALTER TABLE [dbo].[RH0_sys]
        							ADD [LongValue] [text] COLLATE SQL_Latin1_General_CP1_CI_AS NULL", conn);
                    cmdAlter1.ExecuteNonQuery();
                }
                conn.Close();
            }

            if (TestDBConnection())
            {
                SqlConnection conn = new SqlConnection(strConnection);
                SqlCommand cmdCheck
                    = new SqlCommand(@"select * FROM INFORMATION_SCHEMA.COLUMNS where table_name = 'RH0_sys' AND COLUMN_NAME='SyncGUID'", conn);
                conn.Open();
                if ((string)cmdCheck.ExecuteScalar() == null)
                {
                    // table requires a schema update for the sync identifier
                    SqlCommand cmdAlter5 = new SqlCommand(@"ALTER TABLE [dbo].[RH0_sys]
        							ADD [SyncGUID] [uniqueidentifier] DEFAULT newid() NOT NULL", conn);
                    cmdAlter5.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Rebuilt on every access, so each SQL helper call rereads server, database, credentials,
        /// timeout, trust flag and register number from the cached document. UseTrustedConnection
        /// never returns null, so .Value cannot throw.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                return GetConnectionString(ServerName, DatabaseName, Timeout, UserName, Password, UseTrustedConnection.Value, AppID);
            }
        }
        #endregion

        #region config

        /// <summary>
        /// Read only from the server key in the database section. Unlike UserName, Password,
        /// Timeout and UseTrustedConnection, it has no fallback to a stored full connection string.
        /// </summary>
        [SelneRia.POS.Core.Shared.Helpers.RequiredPropertyAttribute(STORE_CONNECTION_GROUP, CONNECTION_STRING_SERVER)]
        public static string ServerName
        {
            get { return GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_SERVER); }
            set
            {
                SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_SERVER, value);
            }
        }

        /// <summary>
        /// Uses the same direct lookup as ServerName, with no fallback to a stored connection
        /// string.
        /// </summary>
        [SelneRia.POS.Core.Shared.Helpers.RequiredPropertyAttribute(STORE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE)]
        public static string DatabaseName
        {
            get { return GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE); }
            set
            {
                SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE, value);
            }
        }

        [SelneRia.POS.Core.Shared.Helpers.RequiredPropertyAttribute(STORE_CONNECTION_GROUP, CONNECTION_STRING_USER)]
        public static string UserName
        {
            get { return GetValueForConnectionString(CONNECTION_STRING_USER); }
            set
            {
                SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_USER, value);
            }
        }

        /// <summary>
        /// Written encrypted and read back through GetValueForConnectionString. That method
        /// decrypts the password key, or otherwise takes the password from the stored connection
        /// string.
        /// </summary>
        public static string Password
        {
            get { return GetValueForConnectionString(CONNECTION_STRING_PASSWORD); }
            set
            {
                SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_PASSWORD, value, true);
            }
        }

        /// <summary>
        /// A missing or non-numeric value gives 15: "" becomes 15, "30" becomes 30, and "0" stays
        /// 0. The value is used both as the connection's ConnectTimeout and as the CommandTimeout
        /// of the SQL helpers.
        /// </summary>
        public static int Timeout
        {
            get
            {
                var sTime = GetValueForConnectionString(CONNECTION_STRING_TIMEOUT);
                var int_time = 0;
                return int.TryParse(sTime, out int_time) ? int_time : 15;
            }
            set { SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_TIMEOUT, value); }
        }

        /// <summary>
        /// Parses "True" or "false" in any case; anything else, including a missing key, yields
        /// false, so the getter never returns null. The setter stores value.ToString(), which is an
        /// empty string for a null value and reads back as false.
        /// </summary>
        public static bool? UseTrustedConnection
        {
            get { var sParam = GetValueForConnectionString(CONNECTION_USE_TRUSTED); bool b = false; return bool.TryParse(sParam, out b) ? (bool?)b : false; }
            set { SetValue(STORE_CONNECTION_GROUP, CONNECTION_USE_TRUSTED, value.ToString()); }
        }

        /// <summary>
        /// A missing, unparsable or 0 value yields register 1. AppID appends this number to
        /// APP_NAME, so register 3 gives APP_NAME followed by "3", and that text becomes the
        /// connection's application name.
        /// </summary>
        public static int RegisterID { get { var regId = GetValueInt(STORE_CONNECTION_GROUP, REGISTER_ID); return regId != 0 ? regId : 1; } set { SetValue(STORE_CONNECTION_GROUP, REGISTER_ID, value); } }
        public static string AppID { get { return string.Format("{0}{1}", APP_NAME, RegisterID); } }

        static string Decrypt(string vsTextToDecrypt, string vsEncKey)
        {
            return SelneRia.POS.Core.Shared.Cryptographer.Decrypt(vsTextToDecrypt);
        }
        static string Encrypt(string vsTextToExcrypt, string vsEncKey)
        {
            return SelneRia.POS.Core.Shared.Cryptographer.Encrypt(vsTextToExcrypt);
        }
        static string Left(string vsParam, int viLength)
        {

            return vsParam.Substring(0, viLength);
        }

        /// <summary>
        /// Loads the document on first use, finds the key through GetAttributeForKey and decrypts
        /// it when isEncrypted is set. It always returns a string: a missing key gives an empty
        /// string, never null.
        /// </summary>
        public static string GetValue(string sectionPath, string key, bool isEncrypted)
        {
            string value = string.Empty;

            //get the configuration tree
            if (_configDoc == null) { _configDoc = GetConfiguration(true); }

            //get the attribute value
            var attValue = GetAttributeForKey(_configDoc, sectionPath, key);

            //set the output
            if (attValue != null)
            {
                value = isEncrypted ? Decrypt(attValue.Value, ENCRYPTION_KEY) : attValue.Value;
            }

            //return the value
            return value ?? string.Empty;
        }

        /// <summary>
        /// Returns every value element of the matching items, decrypting each when isEncrypted is
        /// set. No match yields an empty array.
        /// </summary>
        public static string[] GetValueList(string sectionPath, string key, bool isEncrypted)
        {
            List<string> valuesList = null;

            //get the configuration tree
            if (_configDoc == null) { _configDoc = GetConfiguration(true); }

            //get the attribute value
            valuesList = GetValueListForKey(_configDoc, sectionPath, key);

            //set the output
            if (isEncrypted && valuesList != null)
            {
                for (int i = 0; i < valuesList.Count; i++)
                {
                    valuesList[i] = Decrypt(valuesList[i], ENCRYPTION_KEY);
                }
            }

            //return the value
            return valuesList != null ? valuesList.ToArray() : new string[0];
        }
        /// <summary>
        /// Looks a connection field up in two places. A non-empty individual key in the database
        /// section wins, with the password key decrypted. Otherwise the section's "value" key is
        /// decrypted and parsed as a full SQL connection string, and the requested part is taken
        /// from it: user ID, password, integrated security as "True" or "False", or connect
        /// timeout. Any other type, or no stored string, yields an empty string.
        /// </summary>
        static string GetValueForConnectionString(string type)
        {
            var result = string.Empty;
            var stored = GetValue(STORE_CONNECTION_GROUP, type, type == CONNECTION_STRING_PASSWORD);
            if (!string.IsNullOrEmpty(stored)) { return stored; }
            var setting = GetValue(STORE_CONNECTION_GROUP, CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME, true);
            if (!string.IsNullOrWhiteSpace(setting))
            {
                // A malformed stored string makes the builder throw, and the exception propagates
                // to the property getter.
                var cnString = new SqlConnectionStringBuilder(setting);
                switch (type)
                {
                    case CONNECTION_STRING_PASSWORD:
                        result = cnString.Password;
                        break;
                    case CONNECTION_STRING_USER:
                        result = cnString.UserID;
                        break;
                    case CONNECTION_USE_TRUSTED:
                        result = cnString.IntegratedSecurity.ToString();
                        break;
                    case CONNECTION_STRING_TIMEOUT:
                        // If the stored string has no Connect Timeout, the builder reports its
                        // default of 15.
                        result = cnString.ConnectTimeout.ToString();
                        break;
                    default:
                        break;
                }
            }
            return result ?? string.Empty;
        }
        public static string GetValue(string sectionPath, string key)
        {
            return GetValue(sectionPath, key, false);
        }

        /// <summary>
        /// Loads the document if needed and reuses the existing attribute or item for the key, or
        /// creates the section path and an item. It then writes value.ToString(), encrypted when
        /// requested, and saves the whole file. value must not be null because ToString is called
        /// on it; SetValueIfNotNull skips nulls instead. When the section path is empty no node is
        /// created and the call returns without writing.
        /// </summary>
        public static void SetValue(string sectionPath, string key, object value, bool makeEncrypted)
        {
            //get the configuration tree
            if (_configDoc == null) { _configDoc = GetConfiguration(true); }

            //get the attribute value
            var attValue = GetAttributeForKey(_configDoc, sectionPath, key);

            //create config node if it doesn't exist
            if (attValue == null)
            {
                attValue = InsertMissingAttribute(_configDoc, sectionPath, key);
            }

            //set the attribute
            if (attValue == null) { return; }
            attValue.Value = makeEncrypted ? Encrypt(value.ToString(), ENCRYPTION_KEY) : value.ToString();

            //save
            SaveConfiguration();
        }
        public static void SetValue(string sectionPath, string key, object value)
        {
            SetValue(sectionPath, key, value, false);
        }
        public static void SetValueIfNotNull(string sectionPath, string key, object value)
        {
            if (value == null) { return; }
            SetValue(sectionPath, key, value, false);
        }
        /// <summary>
        /// Gets a boolean setting's value from the configuration file.
        /// </summary>
        /// <param name="sectionPath"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool GetValueBool(string sectionPath, string key)
        {
            return GetValueBool(sectionPath, key, false);
        }
        /// <summary>
        /// Gets a boolean configuration key's value.
        /// </summary>
        /// <param name="sectionPath"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static bool GetValueBool(string sectionPath, string key, bool defaultValue)
        {
            var sValue = GetValue(sectionPath, key, false);
            var result = defaultValue;
            // TryParse sets result to false when it fails, so the default has to be restored.
            // "yes" or a missing key gives defaultValue, while "TRUE" parses to true.
            if (!Boolean.TryParse(sValue, out result))
            {
                result = defaultValue;
            }
            return result;
        }
        /// <summary>
        /// Gets a integer setting from the configuration file.
        /// </summary>
        /// <param name="sectionPath"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetValueInt(string sectionPath, string key)
        {
            return GetValueInt(sectionPath, key, 0);
        }
        /// <summary>
        /// Gets an integer configuration key's value.
        /// </summary>
        /// <param name="sectionPath"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int GetValueInt(string sectionPath, string key, int defaultValue)
        {
            var sValue = GetValue(sectionPath, key, false);
            var result = defaultValue;
            // Follows the same pattern as the boolean reader: "12a" or an empty value gives
            // defaultValue, and "42" gives 42.
            if (!Int32.TryParse(sValue, out result))
            {
                result = defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Gets a nullable integer setting from the configuration file.
        /// </summary>
        /// <param name="sectionPath"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int? GetValueNullableInt(string sectionPath, string key)
        {
            return GetValueNullableInt(sectionPath, key, default(int?));
        }
        /// <summary>
        /// Gets a nullable integer configuration key's value.
        /// </summary>
        /// <param name="sectionPath"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int? GetValueNullableInt(string sectionPath, string key, int? defaultValue)
        {
            var sValue = GetValue(sectionPath, key, false);
            var result = 0;
            // An unparsable or missing value returns defaultValue as given, which is null for the
            // two-argument overload.
            if (!Int32.TryParse(sValue, out result))
            {
                return defaultValue;
            }
            return result;
        }

        /// <summary>
        /// Gets a double setting from the configuration file.
        /// </summary>
        /// <param name="sectionPath"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static double GetValueDouble(string sectionPath, string key)
        {
            return GetValueDouble(sectionPath, key, 0);
        }
        /// <summary>
        /// Gets a double configuration key's value.
        /// </summary>
        /// <param name="sectionPath"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static double GetValueDouble(string sectionPath, string key, int defaultValue)
        {
            var sValue = GetValue(sectionPath, key, false);
            double result = defaultValue;
            // Parsed with the current culture's number format, so the same stored text can give
            // different results under different regional settings. A failed parse gives
            // defaultValue.
            if (!Double.TryParse(sValue, out result))
            {
                result = defaultValue;
            }
            return result;
        }

        #endregion

        #region WCP Helper Functions.

        /// <summary>
        /// Reads a JSON value stored encrypted in the XML file. The names are checked and their
        /// spaces removed, then the attribute is decrypted and deserialized into T. A missing key,
        /// an empty decrypted value or a JSON error yields default(T).
        /// </summary>
        public static T Get<T>(string sectionName, string settingName)
        {
            CatchExecptionForXmlNodeName(settingName);
            CatchExecptionForXmlNodeName(sectionName);
            // Spaces are dropped from both names, so "My Setting" and "MySetting" address the same
            // element and key.
            settingName = settingName.Replace(" ", string.Empty);
            sectionName = sectionName.Replace(" ", string.Empty);
            string settingValue = string.Empty;
            XmlAttribute value = null;

            // Get the section.
            if (_configDoc == null)
                _configDoc = GetConfiguration(true);

            // Get the value node.
            value = GetAttributeForKey(_configDoc, sectionName, settingName);
            if (value != null)
                settingValue = Decrypt(value.Value, ENCRYPTION_KEY);

            return string.IsNullOrEmpty(settingValue) ? default(T) : GetJsonObject<T>(settingValue);
        }

        /// <summary>
        /// Serializes value to JSON, encrypts it and stores it under the key, creating the section
        /// path and item when missing, then saves the file. If serialization fails, GetJsonString
        /// returns an empty string, and that is what gets encrypted and stored.
        /// </summary>
        public static void Set<T>(string sectionName, string settingName, T value)
        {
            CatchExecptionForXmlNodeName(settingName);
            CatchExecptionForXmlNodeName(sectionName);
            settingName = settingName.Replace(" ", string.Empty);
            sectionName = sectionName.Replace(" ", string.Empty);
            // Get the section.
            if (_configDoc == null)
                _configDoc = GetConfiguration(true);

            XmlAttribute valueNode = null;

            var settingValue = GetJsonString(value);
            // Get the key node.
            valueNode = GetAttributeForKey(_configDoc, sectionName, settingName);

            // Create the key node if it doesn't exist.
            if (valueNode == null)
                valueNode = InsertMissingAttribute(_configDoc, sectionName, settingName);

            // Set the value.
            if (valueNode == null) { return; }
            valueNode.Value = Encrypt(settingValue, ENCRYPTION_KEY);
            SaveConfiguration();
        }
        /// <summary>
        /// Saves a value shared between all registers in the sql server configuration table.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingName"></param>
        /// <param name="value"></param>
        public static void SetShared<T>(string settingName, T value)
        {
            // WriteToSysTable's result is discarded, so an unreachable database or a failed
            // statement leaves the value unsaved without any error reaching the caller.
            string settingValue = Encrypt(GetJsonString(value), ENCRYPTION_KEY);
            WriteToSysTable(settingName, settingValue);
        }

        /// <summary>
        /// Returns default(T) in any of these cases: the database is unreachable, the row is
        /// missing, its Value is NULL, or the decrypted text is empty or not valid JSON for T.
        /// </summary>
        public static T GetShared<T>(string settingName)
        {
            string sRegValue = ReadFromSysTable(settingName);
            if (string.IsNullOrEmpty(sRegValue))
                return default(T);

            string settingValue = string.Empty;
            settingValue = Decrypt(sRegValue, ENCRYPTION_KEY);

            return string.IsNullOrEmpty(settingValue) ? default(T) : GetJsonObject<T>(settingValue);
        }
        /// <summary>
        /// Taken from the thread's current culture, not from the Culture setting stored in the
        /// file.
        /// </summary>
        public static string CURRENCY_SYMBOL { get { return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol; } }
        public static string SystemString
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Returns whether the current process runs with 64 bit pointers.
        /// </summary>
        public static bool Is64BitOS()
        {
            return IntPtr.Size == 8;
        }

        public static bool IsAdmin { get { return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator); } }

        /// <summary>
        /// Builds the string with SqlConnectionStringBuilder, so values containing separators are
        /// quoted correctly. With bUseTrusted, user and password are left out and integrated
        /// security is on; otherwise both are set and integrated security is off. sAppId becomes
        /// the Application Name, which ConnectionString fills with AppID.
        /// </summary>
        public static string GetConnectionString(string sServer, string sDatabase, int iTimeout, string sUser, string sPassword, bool bUseTrusted, string sAppId)
        {
            var connection = new SqlConnectionStringBuilder() 
            { 
                DataSource = sServer, 
                InitialCatalog = sDatabase, 
                ConnectTimeout = iTimeout, 
                ApplicationName = sAppId
            };

            if (bUseTrusted)
                connection.IntegratedSecurity = true;
            else
            {
                connection.IntegratedSecurity = false;
                connection.UserID = sUser;
                connection.Password = sPassword;
            }

            return connection.ConnectionString;
        }


        /// <summary>
        /// Returns the JSON text, or an empty string when serialization throws.
        /// </summary>
        static string GetJsonString<T>(T varValue)
        {
            string val = string.Empty;
            try
            {
                var serializer = Newtonsoft.Json.JsonConvert.SerializeObject(varValue);
                val = serializer.ToString();
            }
            catch (Exception)
            {
            }
            return val;
        }

        /// <summary>
        /// Returns the deserialized value, or default(T) when the text is not valid JSON for T.
        /// </summary>
        static T GetJsonObject<T>(string json)
        {
            T val;
            val = default(T);
            try
            {
                val = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception)
            {
            }
            return val;
        }

        /// <summary>
        /// Throws only for a non-null name that is empty or whitespace without any space character,
        /// such as "" or a tab. Null and names containing spaces pass this check; Get and Set
        /// remove the spaces afterwards.
        /// </summary>
        static void CatchExecptionForXmlNodeName(string nodeName)
        {
            if (nodeName != null && string.IsNullOrWhiteSpace(nodeName) && !nodeName.Contains(" "))
            {
                throw new Exception("Xml node can't be null or contain space");
            }
        }

        #endregion
        #region sql sys table
        //Varialbe for databse table for system usage.
        private const string SELECT_FROM_RH0SYS = @"SELECT [Value] FROM [RH0_sys] WHERE [Variable]=@Variable";
        /// <summary>
        /// Upserts by name: if any row has this Variable, its Value is updated; otherwise a row is
        /// inserted. Variable is not a key in SYS_TABLE_SCHEMA, so the UPDATE changes every row
        /// sharing the name. LongValue is never written here.
        /// </summary>
        private const string INSERT_UPDATE_RH0SYS = @"
IF EXISTS (SELECT [Value] FROM [RH0_sys] WHERE [Variable]=@Variable )
	UPDATE [RH0_sys] SET [Value]=@Value WHERE [Variable]=@Variable
ELSE
	INSERT INTO [RH0_sys] ([Variable], [Value]) VALUES (@Variable, @Value)
";
        /// <summary>
        /// Removes every row with the given name; no matching row is not an error.
        /// </summary>
        private const string DELETE_FROM_RH0SYS = @"DELETE FROM [RH0_sys] WHERE [Variable]=@Variable";

        /// <summary>
        /// Tests the connection, makes sure the table exists with the current columns, then returns
        /// the Value of the first matching row. A missing row gives null. A failed test or any
        /// exception also gives null, including a NULL Value, whose DBNull result fails the cast to
        /// string.
        /// </summary>
        public static string ReadFromSysTable(string keyName)
        {
            try
            {
                if (CentralRHSettings.TestDBConnection())
                {
                    CreateOrCheckSysTable();
                    using (SqlConnection conn = new SqlConnection(CentralRHSettings.ConnectionString))
                    {
                        SqlCommand cmd = new SqlCommand(SELECT_FROM_RH0SYS, conn);
                        cmd.CommandTimeout = Timeout;
                        cmd.Parameters.AddWithValue("@Variable", keyName);
                        conn.Open();
                        return (string)cmd.ExecuteScalar();
                    }
                }
                else { return null; }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Follows the same sequence as ReadFromSysTable but runs the upsert. True means the
        /// statement ran; false means the connection test failed or some step threw.
        /// </summary>
        public static bool WriteToSysTable(string keyName, string Value)
        {
            try
            {
                if (CentralRHSettings.TestDBConnection())
                {
                    CreateOrCheckSysTable();
                    using (SqlConnection conn = new SqlConnection(CentralRHSettings.ConnectionString))
                    {

                        SqlCommand cmd = new SqlCommand(INSERT_UPDATE_RH0SYS, conn);
                        cmd.CommandTimeout = Timeout;
                        cmd.Parameters.AddWithValue("@Variable", keyName);
                        cmd.Parameters.AddWithValue("@Value", Value);
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true whenever the statement ran, even if no row matched.
        /// </summary>
        public static bool DeleteFromSysTable(string keyName)
        {
            try
            {
                if (CentralRHSettings.TestDBConnection())
                {
                    CreateOrCheckSysTable();
                    using (SqlConnection conn = new SqlConnection(CentralRHSettings.ConnectionString))
                    {
                        SqlCommand cmd = new SqlCommand(DELETE_FROM_RH0SYS, conn);
                        cmd.CommandTimeout = Timeout;
                        cmd.Parameters.AddWithValue("@Variable", keyName);
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        return true;
                    }
                }
                else { return false; }
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
