/*
 * Keeps application settings in two stores: an XML file under the common application data folder
 * and the RH0_sys table of the store's SQL Server database. File settings live in one cached
 * XmlDocument that the first GetValue, SetValue, Get or Set loads, creating the file with a bare
 * configuration root when missing; every write saves the whole document back at once. Each setting
 * is an item element with key and value attributes inside a section element, and lists are value
 * child elements of such an item. LoadConfig should run first, since it picks the file and builds
 * ConnectionString, which every database helper reads.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Core.Shared.Helpers
{
    /// <summary>
    /// All members are static, so one cached document, one file path and one ConnectionString serve
    /// the whole process.
    /// </summary>
    public class RHSettingsBase
    {
        #region Private members
        /// <summary>
        /// File name joined to ConfigFolderName whenever no explicit path has been set.
        /// </summary>
        private const string CONFIG_FILE_NAME = "SelneRia.config";
        public const string CONFIG_FILE_REL_PATH = "SelneRia";
        private const string CONFIG_ROOT = "configuration";
        private const string CONFIG_SECTION_PATH_SEPARATOR = "/";
        /// <summary>
        /// Element name of a setting entry; its key and value attributes are named by the next two
        /// constants.
        /// </summary>
        private const string CONFIG_ITEM_ELEMENT_NAME = "item";
        private const string CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME = "key";
        /// <summary>
        /// Also the element name of each entry in a value list, where values sit inside an item as
        /// child text rather than as an attribute.
        /// </summary>
        private const string CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME = "value";
        /// <summary>
        /// Passed to Encrypt and Decrypt for every secret value; Left keeps only its first eight
        /// characters, so only a change in those characters alters the key, and values written
        /// under the old key then no longer decrypt.
        /// </summary>
        private const string ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";
        /// <summary>
        /// Cached document shared by all reads and writes; null means the next access loads it from
        /// ConfigFilePath again.
        /// </summary>
        private static XmlDocument configDoc = null;
        /// <summary>
        /// Explicit path; while null, ConfigFilePath falls back to the default folder and name.
        /// </summary>
        private static string _configFilePath;

        /// <summary>
        /// Section names for the store and offline connection settings; the offline section
        /// supplies only server and database.
        /// </summary>
        private const string STORE_CONNECTION_GROUP = "StoreDBConnection";
        private const string OFFLINE_CONNECTION_GROUP = "OfflineDBConnection";
        private const string CONNECTION_STRING_SERVER = "server";
        private const string CONNECTION_STRING_DATABASE = "database";
        private const string CONNECTION_STRING_USER = "user";
        private const string CONNECTION_STRING_PASSWORD = "password";
        private const string CONNECTION_STRING_TIMEOUT = "timeout";
        private const string CONNECTION_USE_TRUSTED = "useTrusted";
        /// <summary>
        /// Key in the store connection section holding the register number.
        /// </summary>
        private const string REGISTER_ID = "RegisterID";
        /// <summary>
        /// Section name for Culture and StoreLogo, and the prefix of AppID.
        /// </summary>
        private const string APP_NAME = "RMHPOS";

        /// <summary>
        /// Section holding the virtual keyboard flag.
        /// </summary>
        protected const string RH_POS_GROUP = "RH_POS";
        private const string STORE_SETTINGS = "Settings";

        //RH0_sys column schema
        public const string SYS_TABLE_SCHEMA = @"
        (
        [id] [int] IDENTITY(1,1) NOT NULL,
        [Variable] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
        [Value] [varchar](MAX) COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
        [LongValue] [text] COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
        CONSTRAINT [PK_RH0_sys] PRIMARY KEY CLUSTERED 
        ([id] ASC )) ON [PRIMARY]
        ";

        private const string IS_KEYBOARD_ENABLED = "IsKeyboardEnabled";

        private const string SYS_TABLE_NAME = "RH0_sys";
        private const string SELECT_FROM_RH0SYS = "SELECT [Value] FROM [RH0_sys] WHERE [Variable]=@Variable";
        /// <summary>
        /// Upsert by variable name: the UPDATE runs when a row with that name exists, otherwise the
        /// INSERT, so callers never check first.
        /// </summary>
        private const string INSERT_UPDATE_RH0SYS = "\r\nIF EXISTS (SELECT [Value] FROM [RH0_sys] WHERE [Variable]=@Variable )\r\n\tUPDATE [RH0_sys] SET [Value]=@Value WHERE [Variable]=@Variable\r\nELSE\r\n\tINSERT INTO [RH0_sys] ([Variable], [Value]) VALUES (@Variable, @Value)\r\n";
        private const string DELETE_FROM_RH0SYS = "DELETE FROM [RH0_sys] WHERE [Variable]=@Variable";

        private static string _systemString = string.Empty;
        /// <summary>
        /// Filled anew from the key string by every Encrypt and Decrypt call before use.
        /// </summary>
        private static byte[] key;
        /// <summary>
        /// Shared by Encrypt and Decrypt; a value decrypts only with the same array it was
        /// encrypted with.
        /// </summary>
        private static byte[] IV = new byte[8] { 1, 2, 3, 4, 5, 6, 7, 8 };
        #endregion

        #region Static config wrappers
        /// <summary>
        /// Reading does not store the fallback, so _configFilePath stays null until a path is
        /// assigned.
        /// </summary>
        public static string ConfigFilePath
        {
            get
            {
                return _configFilePath ?? Path.Combine(ConfigFolderName, CONFIG_FILE_NAME);
            }
            set
            {
                // Another file: the cached document is read again from it on the next access.
                _configFilePath = value;
                configDoc = null;
            }
        }

        /// <summary>
        /// Set by LoadConfig; not read elsewhere in this class.
        /// </summary>
        public static string DefaultConfigFilePath { get; set; }

        /// <summary>
        /// Points the settings at a config file and builds ConnectionString from it. An empty path
        /// takes RMHPOS.config in ConfigFolderName, an existing file is made absolute and any other
        /// name is taken inside ConfigFolderName.
        /// </summary>
        public static string LoadConfig(string configFilePath)
        {
            // Built from RHSettings.CONFIG_FILE_NAME rather than this class's private constant.
            DefaultConfigFilePath = Path.Combine(ConfigFolderName, RHSettings.CONFIG_FILE_NAME);
            if (string.IsNullOrWhiteSpace(configFilePath))
            {
                ConfigFilePath = DefaultConfigFilePath;
            }
            else if (File.Exists(configFilePath))
            {
                // Made absolute so a later change of working directory still finds the same file.
                ConfigFilePath = Path.GetFullPath(configFilePath);
            }
            else
            {
                // A name that is not an existing file goes inside ConfigFolderName; for example
                // store.config becomes store.config in that folder, and the reads on the next line
                // create it if missing.
                ConfigFilePath = Path.Combine(ConfigFolderName, configFilePath);
            }
            // Runs after the path is set: the setter nulled configDoc, so these reads load the
            // newly chosen file, creating it when absent.
            ConnectionString = GetPrimaryConnectionString();
            return ConfigFilePath;
        }

        /// <summary>
        /// CommonApplicationData joined with the SelneRia folder, shared by every user of the
        /// machine.
        /// </summary>
        public static string ConfigFolderName
        {
            get
            {
                string folder = CONFIG_FILE_REL_PATH;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), folder);
            }
        }

        /// <summary>
        /// Makes a new file holding only the XML declaration and an empty configuration root and
        /// hands it back open; the caller owns the stream and must close it, as GetConfiguration
        /// does.
        /// </summary>
        private static FileStream CreateConfigFile()
        {
            FileStream conFile = null;

            string path = ConfigFilePath;
            if (File.Exists(path))
            {
                // Refuses to continue, so File.Create never truncates an existing file full of
                // settings.
                throw new Exception("Creating configuration file when one already exists");
            }
            string folder = ConfigFolderName;
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            conFile = File.Create(path);

            //give everyone full access to the file
            try
            {
                // A best effort, as UpdateConfigSecurity's: where the platform keeps no Windows
                // ACLs (Mono) it throws, and the root element is written all the same.
                FileSecurity fSecurity = File.GetAccessControl(path);
                // WorldSid is the Everyone group, so any account on the machine gets full control
                // of the file.
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                FileSystemAccessRule ace = new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow);
                fSecurity.AddAccessRule(ace);

                File.SetAccessControl(path, fSecurity);
            }
            catch (Exception)
            {
            }

            //create the root element
            string root = string.Format("<?xml version=\"1.0\" encoding=\"utf-8\" ?><{0} />", CONFIG_ROOT);
            // GetBytes writes no byte order mark, so the file starts directly with the
            // declaration.
            Byte[] rootInfo = (new UTF8Encoding(true)).GetBytes(root);
            conFile.Write(rootInfo, 0, rootInfo.Length);
            // Flushed and then rewound, so XmlDocument.Load reads the root just written from the
            // start instead of hitting end of stream.
            conFile.Flush();
            //reset to the beginning
            conFile.Position = 0;
            return conFile;
        }

        /// <summary>
        /// Runs on every load of an existing file and grants Everyone full control again, so a file
        /// copied in with narrower rights becomes writable for all accounts.
        /// </summary>
        private static void UpdateConfigSecurity()
        {
            string path = ConfigFilePath;
            if (File.Exists(path))
            {
                try
                {
                    // Reading the rules is part of the best effort too: where the platform keeps
                    // no Windows ACLs (Mono) it throws, and the file is used as it is.
                    FileSecurity stFile = File.GetAccessControl(path);
                    SecurityIdentifier sidNetworkService = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    AuthorizationRuleCollection arc = stFile.GetAccessRules(true, true, typeof(NTAccount));

                    // write new access rules
                    FileSystemAccessRule ace = new FileSystemAccessRule(sidNetworkService, FileSystemRights.FullControl, AccessControlType.Allow);
                    stFile.AddAccessRule(ace);

                    File.SetAccessControl(path, stFile);

                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Replaces configDoc with a fresh document and loads it: an existing file gets its rights
        /// widened first, a missing one is created when createIfMissing is set, otherwise
        /// FileNotFoundException is thrown. The finally block closes the stream, so the file is not
        /// held open when SaveConfiguration later writes the same path.
        /// </summary>
        private static XmlDocument GetConfiguration(bool createIfMissing)
        {
            string path = ConfigFilePath;
            configDoc = new XmlDocument();

            FileStream fs = null;
            try
            {
                if (File.Exists(ConfigFilePath))
                {
                    UpdateConfigSecurity();
                    fs = File.Open(path, FileMode.Open);

                }
                else if (createIfMissing)
                {
                    fs = CreateConfigFile();
                }
                else
                {
                    throw new FileNotFoundException("Can not locate configuration file", path);
                }
                configDoc.Load(fs);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return configDoc;
        }

        /// <summary>
        /// Writes the whole cached document over ConfigFilePath; callers must have loaded configDoc
        /// first, which every setter path does.
        /// </summary>
        private static void SaveConfiguration()
        {
            string path = ConfigFilePath;
            configDoc.Save(path);
        }

        /// <summary>
        /// Returns null both when no item has the key and when the item lacks a value attribute;
        /// callers treat both as missing.
        /// </summary>
        private static XmlAttribute GetAttributeForKey(XmlDocument configDoc, string section, string key)
        {
            XmlAttribute value = null;

            XmlNode node = GetNodeForKey(configDoc, section, key);

            if (node != null)
            {
                value = node.Attributes[CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME];
            }

            return value;
        }

        private static XmlNode GetNodeForKey(XmlDocument configDoc, string section, string key)
        {
            // For section StoreDBConnection and key server the path is
            // /configuration/StoreDBConnection/item[@key='server']; a section may contain slashes
            // to reach nested elements.
            string configNodePath = string.Format("/{0}/{1}/{2}[@{3}='{4}']", CONFIG_ROOT, section, CONFIG_ITEM_ELEMENT_NAME, CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME, key);

            return configDoc.SelectSingleNode(configNodePath);
        }

        /// <summary>
        /// Collects the text of every value child under the keyed item, in document order; an
        /// absent item gives an empty list.
        /// </summary>
        private static List<string> GetValueListForKey(XmlDocument configDoc, string section, string key)
        {
            List<string> retval = new List<string>();

            string configNodePath = string.Format("/{0}/{1}/{2}[@{3}='{4}']/{5}",
                CONFIG_ROOT,
                section,
                CONFIG_ITEM_ELEMENT_NAME,
                CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME,
                key,
                CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME);
            XmlNodeList nodes = configDoc.SelectNodes(configNodePath);

            if (nodes == null)
            {
                return new List<string>();
            }
            for (int i = 0; i < nodes.Count; ++i)
            {
                retval.Add(nodes[i].InnerText);
            }

            return retval;
        }


        /// <summary>
        /// Walks the slash-separated section path from the root, creating each missing element
        /// under the previous one, then appends a new item carrying only the key attribute and
        /// saves the file. It never looks for an existing item with that key, so callers use it
        /// only after their own lookup failed.
        /// </summary>
        private static XmlNode InsertMissingNode(XmlDocument configDoc,
            string sectionPath, string key)
        {
            // Empty pieces are dropped, so A//B/ yields A and B, and the walk checks
            // /configuration/A and then /configuration/A/B.
            string[] sections = sectionPath.Split(new string[] { CONFIG_SECTION_PATH_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
            string pathCompare = string.Format("/{0}", CONFIG_ROOT);


            // Precondition: the document has a configuration root, as CreateConfigFile writes;
            // without it AppendChild would run on null.
            XmlNode anchorNode = configDoc.SelectSingleNode(string.Format("/{0}", CONFIG_ROOT));
            XmlNode fetchNode = null;

            foreach (string section in sections)
            {
                pathCompare += "/" + section;
                fetchNode = configDoc.SelectSingleNode(pathCompare);
                if (fetchNode == null)
                {
                    fetchNode = configDoc.CreateElement(section);
                    anchorNode.AppendChild(fetchNode);
                }

                anchorNode = fetchNode;
            }

            XmlAttribute value = null;
            XmlNode item = null;

            // fetchNode stays null only for a section path with no pieces; then no item is added
            // and null is returned, though the document is still saved.
            if (fetchNode != null)
            {
                //now add the key element to the section
                item = configDoc.CreateElement(CONFIG_ITEM_ELEMENT_NAME);
                fetchNode.AppendChild(item);
                //set the key on the item
                value = configDoc.CreateAttribute(CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME);
                value.Value = key;
                item.Attributes.Append(value);
            }

            //if we made it this far, then save
            SaveConfiguration();

            return item;

        }

        /// <summary>
        /// Adds an empty value attribute to a freshly inserted item and returns it for the caller
        /// to fill; null when the section path had no pieces. InsertMissingNode saved before this
        /// attribute existed, so the caller must save again after setting it.
        /// </summary>
        private static XmlAttribute InsertMissingAttribute(XmlDocument configDoc,
            string sectionPath, string key)
        {
            XmlAttribute result = null;

            XmlNode node = InsertMissingNode(configDoc, sectionPath, key);

            if (node != null)
            {
                result = configDoc.CreateAttribute(CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME);
                node.Attributes.Append(result);
            }

            return result;
        }

        #endregion



        #region #DB Wrappers#

        /// <summary>
        /// Runs before every sys table read, write and delete: creates RH0_sys from
        /// SYS_TABLE_SCHEMA when absent, otherwise brings an existing table up to the current
        /// columns. Nothing happens when the database cannot be reached.
        /// </summary>
        private static void CreateOrCheckSysTable()
        {
            string connStr = ConnectionString;
            if (TestDBConnection())
            {
                //create a table if one does not exist
                if (!TableExists(SYS_TABLE_NAME))
                {
                    CreateTable(SYS_TABLE_SCHEMA, SYS_TABLE_NAME);
                }
                else
                {
                    CheckSysSchema20();
                }
            }
        }

        /// <summary>
        /// checks/updates to POS 2.0 RH0_sys schema
        /// </summary>
        private static void CheckSysSchema20()
        {
            string connStr = ConnectionString;
            if (TestDBConnection())
            {
                SqlConnection conn =
                    new SqlConnection(connStr);
                string sql = $"select * FROM INFORMATION_SCHEMA.COLUMNS where table_name = '{SYS_TABLE_NAME}'" +
                             " AND COLUMN_NAME='LongValue'";
                SqlCommand cmd = new SqlCommand(sql, conn);

                conn.Open();
                // The query returns INFORMATION_SCHEMA rows whose first column is the catalog
                // name, a string; null means no LongValue column exists yet.
                var val = (string)cmd.ExecuteScalar();
                // Only tables lacking LongValue are altered: Value is widened to varchar(MAX) and
                // LongValue is added, matching SYS_TABLE_SCHEMA.
                if (val == null)
                {
                    //update schema
                    string strCmd = string.Format(@"ALTER TABLE [dbo].[{0}]
										ALTER COLUMN [Value] [varchar](MAX) COLLATE SQL_Latin1_General_CP1_CI_AS NULL", SYS_TABLE_NAME);
                    SqlCommand cmdAlter = new SqlCommand(strCmd, conn);
                    cmdAlter.ExecuteNonQuery();

                    strCmd = string.Format(@"ALTER TABLE [dbo].[{0}]
										ADD [LongValue] [text] COLLATE SQL_Latin1_General_CP1_CI_AS NULL", SYS_TABLE_NAME);
                    cmdAlter = new SqlCommand(strCmd, conn);
                    cmdAlter.ExecuteNonQuery();
                }

                conn.Close();
            }

            //check for sync column
            if (TestDBConnection())
            {
                // Checked separately, so a table that already had LongValue still gets SyncGUID.
                SqlConnection conn = new SqlConnection(connStr);
                string sql = string.Format("select * FROM INFORMATION_SCHEMA.COLUMNS where table_name = '{0}'" +
                                           " AND COLUMN_NAME='SyncGUID'", SYS_TABLE_NAME);
                SqlCommand cmd = new SqlCommand(sql, conn);

                conn.Open();
                var val = (string)cmd.ExecuteScalar();
                if (val == null)
                {
                    //update schema
                    string strCmd = string.Format(@"ALTER TABLE [dbo].[{0}]
										ADD [SyncGUID] [uniqueidentifier] DEFAULT newid() NOT NULL", SYS_TABLE_NAME);
                    // With a default and NOT NULL, SQL Server fills existing rows with new GUIDs,
                    // so the column can be added to a populated table.
                    SqlCommand cmdAlter = new SqlCommand(strCmd, conn);
                    cmdAlter.ExecuteNonQuery();
                }

                conn.Close();
            }
        }

        /// <summary>
        /// Decides reachability by running SELECT 1 over ConnectionString; an empty string, a
        /// missing server or database, a failed open or any answer other than 1 gives false, and
        /// nothing throws. Each call opens a new connection, and one ReadFromSysTable runs it
        /// several times through CreateOrCheckSysTable and TableExists.
        /// </summary>
        private static bool TestDBConnection()
        {
            string connStr = ConnectionString;
            try
            {
                if (connStr == null || connStr == string.Empty)
                    return false;

                SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(connStr);
                if (b.DataSource == "")
                    return false;

                if (b.InitialCatalog == "")
                    return false;

                //fast way to test sql connection
                string resultScalar = ExecuteScalar(new SqlConnection(connStr), "SELECT 1");
                // ExecuteScalar turns any command failure into an empty string, which fails this
                // comparison.
                if (resultScalar == null || !resultScalar.Equals("1"))
                    return false;

                return true;   //true if ok to this point
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Same check for a caller-supplied connection string, leaving ConnectionString untouched.
        /// </summary>
        public static bool TestDBConnection(string connStr)
        {
            try
            {
                if (connStr == null || connStr == string.Empty)
                    return false;

                SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(connStr);
                if (b.DataSource == "")
                    return false;

                if (b.InitialCatalog == "")
                    return false;

                //fast way to test sql connection
                string resultScalar = ExecuteScalar(new SqlConnection(connStr), "SELECT 1");
                if (resultScalar == null || !resultScalar.Equals("1"))
                    return false;

                return true; //true if ok to this point
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// For example [dbo].RH0_sys becomes RH0_sys; names without the prefix pass through
        /// unchanged.
        /// </summary>
        private static string DropDboPrefix(string oName)
        {
            return oName.Replace(@"[dbo].", "");
        }
        /// <summary>
        /// Parses the first two characters of the server version string; when they are not a
        /// number, as with a single-digit major followed by a dot, or the string is shorter or
        /// null, it returns 0.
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
        private static bool TableExists(string tblName)
        {
            string connStr = ConnectionString;
            tblName = DropDboPrefix(tblName);
            try
            {
                if (tblName != "")
                {
                    if (TestDBConnection())
                    {
                        string commandText = string.Empty;
                        SqlConnection conn = new SqlConnection(connStr);
                        SqlCommand cmd = new SqlCommand();

                        conn.Open();
                        // Majors above 8 are asked through sys.tables; anything else, including
                        // the 0 from a failed parse, through dbo.sysobjects.
                        if (GetServerMajorVersion(conn.ServerVersion) > 8)
                        {
                            commandText =
                                $"SELECT * FROM sys.tables WHERE object_id = OBJECT_ID(N'[dbo].[{tblName}]')";
                        }
                        else
                        {
                            commandText =
                                $"SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[{tblName}]')";
                        }
                        cmd.Connection = conn;
                        cmd.CommandText = commandText;
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandTimeout = Timeout;

                        // The first column in both catalogs is the object name, so the scalar is
                        // the table name or null; the comparison with tblName is ordinal and
                        // case-sensitive.
                        var lookupTbl = (string)cmd.ExecuteScalar();
                        conn.Close();

                        if (lookupTbl == tblName)
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception exc)
            {
                // Any failure, including a lost connection, reads as table absent, and
                // CreateOrCheckSysTable then tries to create it.
                Utils.ErrorMessage(exc);
                return false;
            }
        }

        /// <summary>
        /// Joins the name and column list into one statement, CREATE TABLE [dbo].RH0_sys followed
        /// by a newline and SYS_TABLE_SCHEMA; returns false after logging when it fails.
        /// </summary>
        private static bool CreateTable(string sql, string tblName)
        {
            string connStr = ConnectionString;
            tblName = DropDboPrefix(tblName);
            //create the table from the sql statement
            return ExecuteNonQuery($"CREATE TABLE [dbo].{tblName}{Environment.NewLine}{sql}");
        }

        /// <summary>
        /// Opens its own connection from ConnectionString and disposes it afterwards.
        /// </summary>
        private static string ExecuteScalar(string sql)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                return ExecuteScalar(conn, sql);
            }
        }
        /// <summary>
        /// Opens the connection only when it is not already open and closes it only in that case,
        /// so a caller's open connection stays open. Any failure of the command, including a null
        /// result whose ToString throws, comes back as an empty string, while a failing Open throws
        /// to the caller.
        /// </summary>
        private static string ExecuteScalar(SqlConnection conn, string sql)
        {
            bool closeConn = false;
            if (conn.State != System.Data.ConnectionState.Open)
            {
                conn.Open();
                closeConn = true;
            }
            SqlCommand cmd = new SqlCommand(sql, conn);
            try
            {
                return cmd.ExecuteScalar().ToString();
            }
            catch
            {
                return "";
            }
            finally
            {
                //close the connection if we opened it....
                if ((conn.State == System.Data.ConnectionState.Open) && (closeConn == true))
                {
                    conn.Close();
                }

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
        /// Unlike ExecuteScalar, this closes and reopens any connection it is given and always
        /// closes it at the end, so a caller's open connection does not survive. Failures are
        /// logged and reported as false.
        /// </summary>
        private static bool ExecuteNonQuery(SqlConnection conn, string commandText)
        {
            try
            {
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();

                new SqlCommand(commandText, conn)
                {
                    CommandTimeout = Timeout
                }.ExecuteNonQuery();

                return true;
            }
            catch (Exception exc)
            {
                Logger.WriteException(exc);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// The connection in use: LoadConfig sets it to the store database, and the offline switch
        /// sets it to OfflineConnectionString.
        /// </summary>
        public static string ConnectionString { get; set; }

        /// <summary>
        /// Reads server, database, timeout, credentials, trust flag and register from the file on
        /// every call; UseTrustedConnection never yields null, so .Value does not throw.
        /// </summary>
        public static string GetPrimaryConnectionString() => GetConnectionString(ServerName, DatabaseName, Timeout, UserName, Password, UseTrustedConnection.Value, AppID);

        public static bool IsOfflineMode { get; set; }

        /// <summary>
        /// Takes only server and database from the offline section; timeout, credentials, trust
        /// flag and application name come from the store settings.
        /// </summary>
        public static string OfflineConnectionString => GetConnectionString(OfflineServerName, OfflineDatabaseName, Timeout, UserName, Password, UseTrustedConnection.Value, AppID);

        public static string OfflineServerName
        {
            get => GetValue(OFFLINE_CONNECTION_GROUP, CONNECTION_STRING_SERVER, false);
            set => SetValue(OFFLINE_CONNECTION_GROUP, CONNECTION_STRING_SERVER, value, false);
        }

        public static string OfflineDatabaseName
        {
            get => GetValue(OFFLINE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE, false);
            set => SetValue(OFFLINE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE, value, false);
        }

        public static string Culture
        {
            get => GetValue(APP_NAME, "Culture", false);
            set => SetValue(APP_NAME, "Culture", value, false);
        }

        public static string StoreLogo
        {
            get => GetValue(APP_NAME, "StoreLogo", false);
            set => SetValue(APP_NAME, "StoreLogo", value, false);
        }

        //Settings
        [RequiredProperty(STORE_CONNECTION_GROUP, CONNECTION_STRING_SERVER)]
        public static string ServerName
        {
            get => GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_SERVER, false);
            set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_SERVER, value, false);
        }

        [RequiredProperty(STORE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE)]
        public static string DatabaseName
        {
            get => GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE, false);
            set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_DATABASE, value, false);
        }

        [RequiredProperty(STORE_CONNECTION_GROUP, CONNECTION_STRING_USER)]
        public static string UserName
        {
            get => GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_USER, false);
            set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_USER, value, false);
        }

        /// <summary>
        /// Stored DES-encrypted in the file and returned as plain text; a stored value not produced
        /// by Encrypt makes Decrypt throw.
        /// </summary>
        public static string Password
        {
            get => GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_PASSWORD, true);
            set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_PASSWORD, value, true);
        }

        /// <summary>
        /// Used both as connect timeout and as command timeout; a missing or non-numeric value
        /// gives 15.
        /// </summary>
        public static int Timeout
        {
            get
            {
                if (int.TryParse(GetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_TIMEOUT, false), out var val))
                {
                    return val;
                }
                return 15;
            }
            set => SetValue(STORE_CONNECTION_GROUP, CONNECTION_STRING_TIMEOUT, value, false);
        }

        /// <summary>
        /// An absent or unparsable value reads as false; assigning null writes an empty string,
        /// which also reads back as false.
        /// </summary>
        public static bool? UseTrustedConnection
        {
            get { return GetValueBool(STORE_CONNECTION_GROUP, CONNECTION_USE_TRUSTED); }
            set { SetValue(STORE_CONNECTION_GROUP, CONNECTION_USE_TRUSTED, value.ToString()); }
        }
        /// <summary>
        /// A missing, non-numeric or zero register reads as 1, so AppID is never built with 0.
        /// </summary>
        public static int RegisterNumber
        {
            get
            {
                int val = GetValueInt(STORE_CONNECTION_GROUP, REGISTER_ID);
                return (val == 0) ? 1 : val;
            }
            set { SetValue(STORE_CONNECTION_GROUP, REGISTER_ID, value, false); }
        }

        /// <summary>
        /// Register 3 gives RMHPOS3, which becomes the SQL application name of both connection
        /// strings.
        /// </summary>
        public static string AppID => $"{APP_NAME}{RegisterNumber}";

        #region #get_set_xml#
        /// <summary>
        /// Loads the document on first use, creating the file if missing. A missing item or value
        /// attribute gives an empty string; with isEncrypted the stored text must be Base64 DES,
        /// and an empty one stays empty.
        /// </summary>
        public static string GetValue(string sectionPath,
            string key, bool isEncrypted)
        {

            string result = string.Empty;
            if (configDoc == null)
            {
                configDoc = GetConfiguration(true);
            }

            XmlAttribute at = GetAttributeForKey(configDoc, sectionPath, key);

            if (at != null)
            {
                if (isEncrypted == true)
                {
                    result = Decrypt(at.Value, ENCRYPTION_KEY);
                }
                else
                {
                    result = at.Value;
                }


            }

            if (result == null)
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Loads the document like GetValue and returns the text of every value child of the item,
        /// each decrypted on request; no item gives an empty array.
        /// </summary>
        public static string[] GetValueList(string sectionPath,
            string key, bool isEncrypted)
        {
            List<string> retval = null;
            if (configDoc == null)
            {
                configDoc = GetConfiguration(true);
            }

            retval = GetValueListForKey(configDoc, sectionPath, key);

            if (isEncrypted == true &&
                retval != null)
            {
                for (int i = 0; i < retval.Count; ++i)
                {
                    retval[i] = Decrypt(retval[i], ENCRYPTION_KEY);
                }
            }

            if (retval != null)
            {
                return retval.ToArray();
            }


            return new string[0];
        }



        public static string GetValue(string sectionPath, string key)
        {
            return GetValue(sectionPath, key, false);

        }

        /// <summary>
        /// Finds the item's value attribute, creating section, item and attribute when missing,
        /// stores value.ToString(), encrypted on request, and saves the file. A null value throws
        /// on ToString; SetValueIfNotNull skips that case.
        /// </summary>
        public static void SetValue(string sectionPath,
            string key, object value, bool makeEncrypted)
        {

            if (configDoc == null)
            {
                configDoc = GetConfiguration(true);
            }

            XmlAttribute xAttributeValue = GetAttributeForKey(configDoc, sectionPath, key);

            if (xAttributeValue == null)
            {
                xAttributeValue = InsertMissingAttribute(configDoc, sectionPath, key);

            }

            if (xAttributeValue != null)
            {
                if (makeEncrypted == true)
                {
                    xAttributeValue.Value = Encrypt(value.ToString(), ENCRYPTION_KEY);
                }
                else
                {
                    xAttributeValue.Value = value.ToString();
                }

                SaveConfiguration();
            }

        }

        /// <summary>
        /// Replaces all children of the keyed item with one value element per entry, in array
        /// order, and saves. Any failure, including a null array, is logged instead of thrown,
        /// leaving the in-memory document with the old children removed but unsaved.
        /// </summary>
        public static void SetValueList(string sectionPath, string key,
            object[] values, bool makeEncrypted)
        {
            try
            {

                if (configDoc == null)
                {
                    configDoc = GetConfiguration(true);
                }

                XmlNode xNode = GetNodeForKey(configDoc, sectionPath, key);

                if (xNode == null)
                {
                    xNode = InsertMissingNode(configDoc, sectionPath, key);
                }

                //remove all old element nodes
                for (int i = xNode.ChildNodes.Count - 1; i >= 0; --i)
                {
                    // The loop counts down so each removal does not shift the indexes still to be
                    // visited.
                    xNode.RemoveChild(xNode.ChildNodes[i]);
                }

                //add the new element nodes
                for (int i = 0; i < values.Length; ++i)
                {
                    XmlNode item = configDoc.CreateElement(CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME);
                    if (makeEncrypted == true)
                    {
                        item.InnerText = Encrypt(values[i].ToString(), ENCRYPTION_KEY);
                    }
                    else
                    {
                        item.InnerText = values[i].ToString();
                    }
                    xNode.AppendChild(item);
                }
                SaveConfiguration();

            }
            catch (Exception exc)
            {
                Logger.WriteException(exc);
            }
        }

        public static void SetValue(string sectionPath, string key, object value)
        {
            SetValue(sectionPath, key, value, false);
        }

        public static void SetValueIfNotNull(string sectionPath, string key, object value)
        {
            if (value == null)
                return;

            SetValue(sectionPath, key, value, false);
        }

        public static bool GetValueBool(string sectionPath, string key)
        {
            return GetValueBool(sectionPath, key, false);
        }

        /// <summary>
        /// bool.TryParse accepts True or False in any letter case with surrounding spaces; anything
        /// else, including the empty string of a missing key, gives defaultValue.
        /// </summary>
        public static bool GetValueBool(string sectionPath, string key, bool defaultValue)
        {
            string sValue = GetValue(sectionPath, key, false);
            bool result;
            if (!bool.TryParse(sValue, out result))
            {
                result = defaultValue;
            }
            return result;
        }

        public static int GetValueInt(string sectionPath, string key)
        {
            return GetValueInt(sectionPath, key, 0);
        }

        /// <summary>
        /// For example 12 gives 12, while an empty string or 12a gives defaultValue.
        /// </summary>
        public static int GetValueInt(string sectionPath, string key, int defaultValue)
        {
            string sValue = GetValue(sectionPath, key, false);
            int result;
            if (!int.TryParse(sValue, out result))
            {
                result = defaultValue;
            }
            return result;
        }

        public static int? GetValueNullableInt(string sectionPath, string key)
        {
            return GetValueNullableInt(sectionPath, key, null);
        }

        /// <summary>
        /// Returns defaultValue, null unless given, when the text is missing or not an integer, so
        /// callers can tell absent from 0.
        /// </summary>
        public static int? GetValueNullableInt(string sectionPath, string key, int? defaultValue)
        {
            int result;
            if (!int.TryParse(GetValue(sectionPath, key, false), out result))
            {
                return defaultValue;
            }
            return result;
        }

        public static double GetValueDouble(string sectionPath, string key)
        {
            return GetValueDouble(sectionPath, key, 0);
        }

        /// <summary>
        /// double.TryParse uses the current culture, so 1,5 reads as 1.5 where the comma is the
        /// decimal mark; the int default widens to double.
        /// </summary>
        public static double GetValueDouble(string sectionPath, string key, int defaultValue)
        {
            string sValue = GetValue(sectionPath, key, false);
            double result;
            if (!double.TryParse(sValue, out result))
            {
                result = defaultValue;
            }
            return result;
        }



        /// <summary>
        /// Reads a setting that Set stored as encrypted JSON in the file. Spaces are stripped from
        /// both names, so Till Options and TillOptions address the same item. A missing item, empty
        /// text or JSON that does not fit T gives default(T), the last after logging.
        /// </summary>
        public static T Get<T>(string sectionName, string settingName)
        {
            CatchExecptionForXmlNodeName(settingName);
            CatchExecptionForXmlNodeName(sectionName);

            settingName = settingName.Replace(" ", string.Empty);
            sectionName = sectionName.Replace(" ", string.Empty);

            string strJson = string.Empty;
            XmlAttribute xAttributeValue = null;

            if (configDoc == null)
            {
                configDoc = GetConfiguration(true);
            }

            //set attribute `value` to whatever
            xAttributeValue = GetAttributeForKey(configDoc, sectionName, settingName);
            if (xAttributeValue != null)
            {
                // Always decrypted, so these items must have been written by Set; plain text
                // written by SetValue makes Decrypt throw.
                strJson = Decrypt(xAttributeValue.Value, ENCRYPTION_KEY);
            }

            if (string.IsNullOrEmpty(strJson))
            {
                return default(T);
            }

            return GetJsonObject<T>(strJson);
        }

        /// <summary>
        /// Serializes value to JSON, encrypts it and stores it in the value attribute, creating the
        /// item when missing, then saves. If serialization fails the JSON is empty, and Encrypt
        /// still yields one padded block that Get decrypts back to empty and turns into default(T).
        /// </summary>
        public static void Set<T>(string sectionName, string settingName, T value)
        {
            CatchExecptionForXmlNodeName(settingName);
            CatchExecptionForXmlNodeName(sectionName);

            settingName = settingName.Replace(" ", string.Empty);
            sectionName = sectionName.Replace(" ", string.Empty);

            if (configDoc == null)
            {
                configDoc = GetConfiguration(true);
            }

            XmlAttribute xAttributeValue = null;
            string strJson = GetJsonString(value);

            //set attribute `value` to whatever
            xAttributeValue = GetAttributeForKey(configDoc, sectionName, settingName);
            if (xAttributeValue == null)
            {
                xAttributeValue = InsertMissingAttribute(configDoc, sectionName, settingName);
            }

            if (xAttributeValue != null)
            {
                xAttributeValue.Value = Encrypt(strJson, ENCRYPTION_KEY);
                SaveConfiguration();
            }
        }
        #endregion

        #region #get_set_shared_table#
        /// <summary>
        /// Same encrypted JSON form as Set, but kept in RH0_sys where every register on the
        /// database reads it; the boolean from WriteToSysTable is discarded, so the caller is not
        /// told when the database was unreachable.
        /// </summary>
        public static void SetShared<T>(string settingName, T value)
        {
            //encrypt value always
            string strValue = Encrypt(GetJsonString(value), ENCRYPTION_KEY);
            WriteToSysTable(settingName, strValue);
        }

        /// <summary>
        /// Gives default(T) when the database is unreachable, the row is missing, or the stored
        /// text decrypts to nothing.
        /// </summary>
        public static T GetShared<T>(string settingName)
        {
            string strValue = ReadFromSysTable(settingName);

            if (string.IsNullOrEmpty(strValue))
            {
                return default(T);
            }

            string strJson = string.Empty;
            strJson = Decrypt(strValue, ENCRYPTION_KEY);

            if (string.IsNullOrEmpty(strJson))
            {
                return default(T);
            }

            return GetJsonObject<T>(strJson);
        }
        /// <summary>
        /// Taken from the thread's current culture on each call, not from the Culture setting in
        /// the file.
        /// </summary>
        public static string CURRENCY_SYMBOL
        {
            get
            {
                return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
            }
        }
        public static string SystemString
        {
            get
            {
                return "";
            }
        }

        public static bool Is64BitOS()
        {
            return IntPtr.Size == 8;
        }


        /// <summary>
        /// True when the current Windows identity is in the built-in Administrators role.
        /// </summary>
        public static bool IsAdmin
        {
            get
            {
                WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
        #endregion
        #endregion

        #region #Virtual Keyboard#

        public static bool IsKeyboardEnabled
        {
            // A missing or unparsable flag means the keyboard is off.
            get { return GetValueBool(RH_POS_GROUP, IS_KEYBOARD_ENABLED); }
            set { SetValue(RH_POS_GROUP, IS_KEYBOARD_ENABLED, value.ToString()); }
        }

        #endregion


        #region #connectionString#
        /// <summary>
        /// Builds the string with SqlConnectionStringBuilder, which quotes values as needed. With
        /// bUseTrusted it sets integrated security and ignores sUser and sPassword; otherwise both
        /// go into the string.
        /// </summary>
        public static string GetConnectionString(string sServer, string sDatabase, int iTimeout, string sUser, string sPassword, bool bUseTrusted, string sAppId)
        {
            SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();
            connectionString.DataSource = sServer;
            connectionString.InitialCatalog = sDatabase;
            connectionString.ConnectTimeout = iTimeout;
            connectionString.ApplicationName = sAppId;
            if (bUseTrusted)
            {
                connectionString.IntegratedSecurity = true;
            }
            else
            {
                connectionString.IntegratedSecurity = false;
                connectionString.UserID = sUser;
                connectionString.Password = sPassword;
            }
            return connectionString.ConnectionString;

        }
        #endregion

        /// <summary>
        /// Returns an empty string after logging when serialization throws.
        /// </summary>
        private static string GetJsonString<T>(T varValue)
        {

            string strJson = string.Empty;
            try
            {
                strJson = JsonConvert.SerializeObject(varValue);
            }
            catch (Exception exc)
            {
                Logger.WriteException(exc);
            }
            return strJson;
        }

        /// <summary>
        /// Returns default(T) after logging when the JSON is malformed or does not fit T.
        /// </summary>
        private static T GetJsonObject<T>(string json)
        {
            T returnValue;

            returnValue = default(T);
            try
            {
                returnValue = JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception exc)
            {
                Logger.WriteException(exc);
            }

            return returnValue;
        }

        private static void CatchExecptionForXmlNodeName(string nodeName)
        {
            if (nodeName != null)
            {
                if (string.IsNullOrWhiteSpace(nodeName)
                    && !nodeName.Contains(" "))
                {
                    throw new Exception("Xml node can't be null or contain space");
                }
            }
        }

        #region #sys_table#

        /// <summary>
        /// Returns the Value column for keyName, or null when the database is unreachable, no row
        /// matches, or anything fails; the table is created or upgraded first.
        /// </summary>
        public static string ReadFromSysTable(string keyName)
        {
            try
            {
                string strScalar;
                if (TestDBConnection())
                {
                    CreateOrCheckSysTable();

                    using (SqlConnection conn = new SqlConnection(ConnectionString))
                    {
                        SqlCommand cmd =
                                        new SqlCommand(SELECT_FROM_RH0SYS, conn)
                                        { CommandTimeout = Timeout };
                        cmd.Parameters.AddWithValue("@Variable", keyName);

                        conn.Open();//don't close this connection until deallocated
                        // A NULL column comes back as DBNull, which fails this cast and ends in
                        // the catch as null.
                        strScalar = (string)cmd.ExecuteScalar();

                    }
                    return strScalar;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Upserts the row through INSERT_UPDATE_RH0SYS; true once the statement ran, false when
        /// the database is unreachable or the statement fails.
        /// </summary>
        public static bool WriteToSysTable(string keyName, string Value)
        {
            try
            {

                if (TestDBConnection())
                {
                    CreateOrCheckSysTable();

                    using (SqlConnection conn = new SqlConnection(ConnectionString))
                    {
                        SqlCommand cmd =
                                        new SqlCommand(INSERT_UPDATE_RH0SYS, conn)
                                        { CommandTimeout = Timeout };
                        cmd.Parameters.AddWithValue("@Variable", keyName);
                        cmd.Parameters.AddWithValue("@Value", Value);

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True once the statement ran, even when no row carried keyName.
        /// </summary>
        public static bool DeleteFromSysTable(string keyName)
        {
            try
            {

                if (TestDBConnection())
                {
                    CreateOrCheckSysTable();


                    using (SqlConnection conn = new SqlConnection(ConnectionString))
                    {
                        SqlCommand cmd =
                                        new SqlCommand(DELETE_FROM_RH0SYS, conn)
                                        { CommandTimeout = Timeout };
                        cmd.Parameters.AddWithValue("@Variable", keyName);

                        conn.Open();
                        cmd.ExecuteNonQuery();
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion


        // Simple and sample encryption/decryption of a string using Microsoft classes
        internal static string Decrypt(string vsTextToDecrypt, string vsEncKey)
        {
            // Reverses Encrypt: Base64 to bytes, DES with the first eight characters of vsEncKey
            // as UTF-8 key and the shared IV, padding removed by FlushFinalBlock, then UTF-8 text.
            // Text that is not Base64 throws FormatException and data made with another key
            // usually throws CryptographicException; GetValue and GetShared let these through.
            if (vsTextToDecrypt == "")
            {
                return "";
            }
            Byte[] byteInput = new Byte[vsTextToDecrypt.Length + 1];
            DESCryptoServiceProvider cryptDES = new DESCryptoServiceProvider();
            MemoryStream msTarget = new MemoryStream();
            Encoding encode = Encoding.UTF8;
            key = encode.GetBytes(Left(vsEncKey, 8));
            byteInput = Convert.FromBase64String(vsTextToDecrypt);
            CryptoStream csDecrypted = new CryptoStream(msTarget, cryptDES.CreateDecryptor(key, IV), CryptoStreamMode.Write);
            csDecrypted.Write(byteInput, 0, byteInput.Length);
            csDecrypted.FlushFinalBlock();


            Byte[] result = msTarget.ToArray();
            return encode.GetString(result).ToString();
        }



        /// <summary>
        /// UTF-8 bytes are DES-encrypted, padded to whole 8-byte blocks and returned as Base64. A
        /// 5-byte text pads to 8 bytes and 12 Base64 characters; an 8-byte text gains a full
        /// padding block, giving 16 bytes and 24 characters; even an empty string yields one block.
        /// </summary>
        internal static string Encrypt(string vsTextToExcrypt, string vsEncKey)
        {
            DESCryptoServiceProvider cryptDES = new DESCryptoServiceProvider();
            MemoryStream msTarget = new MemoryStream();
            Encoding encode = Encoding.UTF8;

            key = encode.GetBytes(Left(vsEncKey, 8));
            Byte[] rawData = encode.GetBytes(vsTextToExcrypt);

            CryptoStream csEncrypted = new CryptoStream(msTarget, cryptDES.CreateEncryptor(key, IV), CryptoStreamMode.Write);
            csEncrypted.Write(rawData, 0, rawData.Length);
            csEncrypted.FlushFinalBlock();

            Byte[] bytResult = msTarget.ToArray();
            return Convert.ToBase64String(bytResult);
        }

        /// <summary>
        /// First viLength characters; a shorter string throws ArgumentOutOfRangeException.
        /// </summary>
        private static string Left(string vsParam, int viLength)
        {
            return vsParam.Substring(0, viLength);
        }
    }


}
