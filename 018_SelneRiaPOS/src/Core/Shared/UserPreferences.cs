/*
 * Stores per-cashier and shared settings in one XML file in the machine-wide common application
 * data folder. Each value is JSON-serialized, encrypted and kept in the value attribute of an item
 * element under /preferences/<section>/item[@key], where the section is "shared" or "user_" plus
 * the cashier number. The first Get, Set, CheckSettingExist or ClearPreferences call loads the
 * document into a static field, which stays for the process, and reads fall back from the cashier
 * section to shared. Set changes memory only, apart from a save when a new item is created.
 * SaveConfiguration writes the file and refreshes a backup, which GetConfiguration restores when
 * the file does not parse.
 */
#region Sys

using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml;

#endregion Sys

namespace SelneRia.POS.Core.Shared
{
    public class UserPreferences
    {
        /// <summary>
        /// Shared by every method, and all XPath lookups run against it; each public entry point
        /// loads it through GetConfiguration(true) when it is still null.
        /// </summary>
        private static XmlDocument configDoc;

        /// <summary>
        /// User Section is the node name for xml config file.
        /// It is constructed by combining 'user_' and current cashier number.
        /// </summary>
        /// <value>The name of the user user_id.</value>
        public static string UserSectionName
        {
            get
            {
                // Recomputed on every read from the current security service, so it follows
                // cashier logins, and it is empty when nobody is logged in.
                return GetUserSectionName();
            }
        }

        #region Constants
        private const string CONFIG_FILE_NAME = "SelneRia.preferences";
        private const string CONFIG_BACKUP_FILE_NAME = "SelneRia.preferences.backup";
        public const string CONFIG_FILE_REL_PATH = "SelneRia";

        private const string CONFIG_ROOT = "preferences";
        private const string CONFIG_GLOBALSETTING = "shared";

        /// <summary>
        /// Section paths may be nested with this separator, e.g. "a/b" becomes
        /// &lt;preferences&gt;&lt;a&gt;&lt;b&gt;; InsertMissingNode splits on it.
        /// </summary>
        private const string CONFIG_SECTION_PATH_SEPARATOR = "/";

        private const string CONFIG_ITEM_ELEMENT_NAME = "item";
        private const string CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME = "key";
        private const string CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME = "value";
        #endregion

        public static string CURRENCY_SYMBOL
        {
            get
            {
                // Read from the current thread's culture on every access, so it follows culture
                // changes.
                return CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
            }
        }

        #region configuration
        public static bool IsAdmin
        {
            get
            {
                // True only when the process's current Windows identity is in the built-in
                // Administrators role.
                WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Passed to Encrypt in Set and to Decrypt in Get, so both directions use the same key.
        /// </summary>
        private const string ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";

        public static string ConfigFilePath
        {
            get
            {
                // Always <common application data>/SelneRia/SelneRia.preferences; the backup sits
                // next to it.
                return Path.Combine(ConfigFolderName, CONFIG_FILE_NAME);
            }
        }

        /// <summary>
        /// Preferences the backup file path.
        /// </summary>
        /// <returns></returns>
        public static string ConfigBackupFilePath
        {
            get
            {
                return Path.Combine(ConfigFolderName, CONFIG_BACKUP_FILE_NAME);
            }
        }

        #region Registry Utilities
        public static string ConfigFolderName
        {
            get
            {
                var itemToAdd = CONFIG_FILE_REL_PATH;

                // This folder is shared by all accounts on the machine; the Everyone rule added in
                // CreateConfigFile and UpdateConfigSecurity lets each of them write the file.
                var commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                return Path.Combine(commonApplicationData, itemToAdd);
            }
        }

        private static FileStream CreateConfigFile(string configFileName, bool isRecreate = false)
        {
            // Refuses to replace an existing file unless isRecreate is set; with it, File.Create
            // truncates the file and starts over.
            if (File.Exists(configFileName) && !isRecreate)
            {
                throw new Exception("Creating configuration file when one already exists");
            }

            var sLocalAppPath = ConfigFolderName;

            if (!Directory.Exists(sLocalAppPath))
            {
                // Creates the whole folder chain when it is missing.
                Directory.CreateDirectory(sLocalAppPath);
            }

            // else ignore...
            using (FileStream fsStream = File.Create(configFileName))
            {
                try
                {
                    // Best effort, as in UpdateConfigSecurity: where the platform keeps no Windows
                    // ACLs (Mono) this throws, and the file is written without them.
                    var fileSecurity = File.GetAccessControl(configFileName);
                    var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                    fileSecurity.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(configFileName, fileSecurity);
                }
                catch (Exception)
                {
                }

                // A new file holds only the XML declaration and an empty <preferences /> root, the
                // node every XPath here starts from.
                var xmlBaseDoc = string.Format("<?xml version=\"1.0\" encoding=\"utf-8\" ?><{0} />", CONFIG_ROOT);
                var contents = System.Text.Encoding.UTF8.GetBytes(xmlBaseDoc);
                fsStream.Write(contents, 0, contents.Length);
                fsStream.Flush();
                fsStream.Position = 0;
                // The using block disposes this stream as the method returns, which is why
                // GetConfiguration reopens the file by path after creating it.
                return fsStream;
            }
        }

        private static void UpdateConfigSecurity()
        {
            var fullConfigFilePath = ConfigFilePath;
            // Only an existing file is touched; a missing one is left for CreateConfigFile.
            if (File.Exists(fullConfigFilePath))
            {
                try
                {
                    // Reading the rules is part of the best effort too (it throws on Mono).
                    var fileSecurity = File.GetAccessControl(fullConfigFilePath);
                    var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    fileSecurity.GetAccessRules(true, true, typeof(NTAccount));
                    // Runs on every load of an existing file, so a file created by another account
                    // or copied in later also gets the Everyone rule.
                    fileSecurity.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(fullConfigFilePath, fileSecurity);
                    // Change security on existing file
                }
                catch (Exception)
                {
                    // Ingore, we can't change the access control.
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <param name="createIfMissing">if set to <c>true</c> [create if missing].</param>
        /// <returns></returns>
        private static XmlDocument GetConfiguration(bool createIfMissing, bool isBackup = false)
        {
            var configFileFullName = ConfigFilePath;

            // Replaced at once, so a failed load leaves an empty document rather than the
            // previously loaded one.
            configDoc = new XmlDocument();
            FileStream fsConfig = null;

            try
            {
                if (File.Exists(ConfigFilePath))
                {
                    // An existing file gets the access rule again before it is opened.
                    UpdateConfigSecurity();
                    fsConfig = File.Open(configFileFullName, FileMode.Open);
                }
                else if (createIfMissing)
                {
                    // The file is written by CreateConfigFile and then opened again by path for
                    // loading.
                    fsConfig = CreateConfigFile(configFileFullName);
                    UpdateConfigSecurity();
                    fsConfig = File.Open(configFileFullName, FileMode.Open);
                }
                else
                {
                    // A missing file with createIfMissing false throws here, but the general catch
                    // below does not rethrow it, so the method returns an empty document.
                    throw new FileNotFoundException("Can not locate configuration file", configFileFullName);
                }

                // A malformed or empty file throws XmlException here, which leads to the recovery
                // branch below.
                configDoc.Load(fsConfig);
            }
            catch (XmlException)
            {
                if (fsConfig != null)
                {
                    fsConfig.Close();
                }

                // try to recover from this by using our backup...
                if (File.Exists(ConfigBackupFilePath))
                {
                    // The backup overwrites the broken file and one nested call loads it. isBackup
                    // stops a second level, so if the backup is broken too, the nested call's
                    // empty document is what comes back.
                    File.Copy(ConfigBackupFilePath, ConfigFilePath, true);
                    if (!isBackup)
                    {
                        configDoc = GetConfiguration(false, true);
                    }
                }
                else
                {
                    // this is all just local state anyway, so start again with an empty configuration.
                    CreateConfigFile(configFileFullName, true);
                    // With no backup the file is reset to an empty root and loaded by path, so all
                    // settings are lost but loading still succeeds.
                    configDoc.Load(configFileFullName);
                }
            }
            catch (Exception ex)
            {
                // Other exceptions are matched by message text; those that do not match are
                // swallowed and the document is returned as loaded so far.
                if (ex.Message == "Root element is missing.")
                {
                    if (fsConfig != null)
                    {
                        fsConfig.Close();
                    }

                    fsConfig = CreateConfigFile(configFileFullName, true);
                    configDoc.Load(fsConfig);
                }
            }
            finally
            {
                // Runs on every path, including after recovery; closing a stream that is already
                // closed is harmless.
                if (fsConfig != null)
                {
                    fsConfig.Close();
                }
            }

            return configDoc;
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        public static void SaveConfiguration()
        {
            //
            // save the current config document
            //
            try
            {
                // The main file is written first, then the backup is created if needed and
                // overwritten with a copy, so the backup matches the last successful save. Any
                // failure, including a document that was never loaded, is logged and not thrown.
                var configFilePath = ConfigFilePath;
                configDoc.Save(configFilePath);

                // CreateConfigFile throws on an existing file, so it is called only while no
                // backup exists; the copy right after overwrites its empty content.
                if (!File.Exists(ConfigBackupFilePath))
                {
                    CreateConfigFile(ConfigBackupFilePath);
                }
                // save the configDoc as the new Backup
                File.Copy(configFilePath, ConfigBackupFilePath, true);
            }
            catch (Exception ex)
            {
                Shared.Service.Logging.Logger.WriteErrorWithoutPopError(ex.ToString(), false);
            }
        }

        private static XmlAttribute GetAttributeForKey(string section, string key)
        {
            XmlAttribute foundKey = null;
            var currentNode = GetNodeForKey(section, key);

            if (currentNode != null)
            {
                // Returns the item's value attribute, or null when the key has no item or the item
                // has no value attribute.
                foundKey = currentNode.Attributes[CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME];
            }

            return foundKey;
        }

        private static XmlNode GetNodeForKey(string section, string key)
        {
            // e.g. section "user_12" and key "Theme" give /preferences/user_12/item[@key='Theme'];
            // a nested section such as "a/b" becomes part of the path, and only the first matching
            // item is used.
            var sPath = string.Format("/{0}/{1}/{2}[@{3}='{4}']", CONFIG_ROOT, section, CONFIG_ITEM_ELEMENT_NAME, CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME, key);
            return configDoc.SelectSingleNode(sPath);
        }

        private static XmlNodeList GetNodeListForSection(string section)
        {
            // Selects every item directly under the section, whatever its key.
            var sPath = string.Format("/{0}/{1}/{2}", CONFIG_ROOT, section, CONFIG_ITEM_ELEMENT_NAME, CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME);
            return configDoc.SelectNodes(sPath);
        }

        private static void RemoveNodeList(XmlNodeList list)
        {
            // Walks from the last node to the first, detaching each node from its parent; the
            // section element itself remains.
            for (var i = list.Count - 1; i >= 0; i--)
            {
                var node = list[i];
                node.ParentNode.RemoveChild(node);
            }
        }


        /// <summary>
        /// Returns a collection of values based on the section and key because our
        /// configuration schema allows for duplicate <section>.<key> pairs.
        /// </summary>
        /// <param name="configDoc">The config doc.</param>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        private static List<string> GetValueListForKey(XmlDocument configDoc, string section, string key)
        {
            var retval = new List<string>();
            var sPath = string.Format("/{0}/{1}/{2}[@{3}='{4}']/{5}", CONFIG_ROOT, section, CONFIG_ITEM_ELEMENT_NAME, CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME, key, CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME);
            XmlNodeList nodeList = configDoc.SelectNodes(sPath);

            if (nodeList == null)
            {
                return new List<string>();
            }

            for (var i = 0; i < nodeList.Count; i++)
            {
                retval.Add(nodeList[i].InnerText);
            }

            return retval;
        }

        private static XmlNode InsertMissingNode(XmlDocument configDoc, string sectionPath, string key)
        {
            char[] sep = { CONFIG_SECTION_PATH_SEPARATOR[0] };
            // RemoveEmptyEntries drops leading, trailing and doubled separators, so "/a//b/"
            // yields a and b.
            var path = sectionPath.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);

            // search for the deepest existing node in our section path
            var sKeyPath = string.Format("/{0}", CONFIG_ROOT);
            var currentNode = configDoc.SelectSingleNode(string.Format("/{0}", CONFIG_ROOT));

            XmlNode childNode = null;

            foreach (var s in path)
            {
                sKeyPath = sKeyPath + "/" + s;
                // Each prefix is looked up by absolute path and created under the previous node
                // only when missing.
                childNode = configDoc.SelectSingleNode(sKeyPath);

                if (childNode == null)
                {
                    childNode = configDoc.CreateElement(s);
                    currentNode.AppendChild(childNode);
                }

                currentNode = childNode;
            }

            XmlAttribute attrName = null;
            XmlNode retAttr = null;

            // An empty section path leaves childNode null, so nothing is added and null is
            // returned, though the save below still runs.
            if (childNode != null)
            {
                // A new item is appended without checking for one with the same key; callers come
                // here only after GetAttributeForKey found none.
                retAttr = configDoc.CreateElement(CONFIG_ITEM_ELEMENT_NAME);
                childNode.AppendChild(retAttr);

                attrName = configDoc.CreateAttribute(CONFIG_ITEM_ELEMENT_ATTRIBUTE_KEY_NAME);
                attrName.Value = key;
                retAttr.Attributes.Append(attrName);
            }

            // Saved before the caller adds the value attribute, so the file holds the item with
            // only its key until the next save.
            SaveConfiguration();

            return retAttr;
        }

        private static XmlAttribute InsertMissingAttribute(XmlDocument configDoc, string sectionPath, string key)
        {
            XmlAttribute retAttr = null;
            var node = InsertMissingNode(configDoc, sectionPath, key);

            if (node != null)
            {
                retAttr = configDoc.CreateAttribute(CONFIG_ITEM_ELEMENT_ATTRIBUTE_VALUE_NAME);
                // The empty value attribute that Set fills in; null is returned when no item could
                // be created.
                node.Attributes.Append(retAttr);
            }

            return retAttr;
        }
        #endregion


        /// <summary>
        /// Gets a value for the given name/section. Can throw exceptions.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingName"></param>
        /// <param name="isGlobal"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        private static T Get<T>(string settingName, bool isGlobal, string userName = null)
        {
            CatchExecptionForXmlNodeName(settingName);
            CatchExecptionForXmlNodeName(userName);

            // Spaces are removed after the check, e.g. "Last Sale" is stored and found under the
            // key LastSale.
            settingName = settingName.Replace(" ", string.Empty);
            if (userName != null)
            {
                userName = userName.Replace(" ", string.Empty);
            }

            string varValue = string.Empty;
            XmlAttribute nodeAttribute = null;

            // The first access loads the file, creating it if missing.
            if (configDoc == null)
            {
                configDoc = GetConfiguration(true);
            }

            if (isGlobal)
            {
                nodeAttribute = GetAttributeForKey(CONFIG_GLOBALSETTING, settingName);
            }
            else
            {
                //найдем значение
                nodeAttribute = GetAttributeForKey(userName, settingName);

                //если не нашли найдем Глобальное
                if (nodeAttribute == null)
                {
                    nodeAttribute = GetAttributeForKey(CONFIG_GLOBALSETTING, settingName);
                }
            }
            if (nodeAttribute != null)
            {
                // The attribute holds the encrypted JSON, decrypted with the same key Set used.
                varValue = Helpers.RHSettingsBase.Decrypt(nodeAttribute.Value, ENCRYPTION_KEY);
            }

            // A missing or empty value gives default(T), e.g. 0 for int or null for a string.
            if (string.IsNullOrEmpty(varValue))
            {
                return default(T);
            }

            // JSON that no longer fits T is logged and also ends as default(T).
            return GetJsonObject<T>(varValue);
        }

        /// <summary>
        /// Проверяет есть ли в файле настроек такое значение.
        /// </summary>
        /// <param name="settingName">Имя настройки</param>
        /// <param name="isGlobal">Применить изменение на глобального пользователя</param>
        /// <param name="userName">Пользователь</param>
        /// <returns>Есть значение или нет</returns>
        public static bool CheckSettingExist(string settingName, bool isGlobal = false, string userName = null)
        {
            CatchExecptionForXmlNodeName(settingName);
            CatchExecptionForXmlNodeName(userName);

            settingName = settingName.Replace(" ", string.Empty);
            if (userName != null)
            {
                userName = userName.Replace(" ", string.Empty);
            }

            XmlAttribute nodeAttribute = null;

            if (configDoc == null)
            {
                configDoc = GetConfiguration(true);
            }

            if (isGlobal)
            {
                nodeAttribute = GetAttributeForKey(CONFIG_GLOBALSETTING, settingName);
            }
            else
            {
                //найдем значение
                nodeAttribute = GetAttributeForKey(userName, settingName);

                //если не нашли найдем Глобальное
                if (nodeAttribute == null)
                {
                    nodeAttribute = GetAttributeForKey(CONFIG_GLOBALSETTING, settingName);
                }
            }

            // True when the key has an item with a value attribute in the cashier or the shared
            // section, even if the value is empty.
            return nodeAttribute != null;
        }

        private static T Get<T>(string settingName, string userName)
        {
            CatchExecptionForXmlNodeName(settingName);
            CatchExecptionForXmlNodeName(userName);

            // Goes through the main getter, so a missing cashier value still falls back to shared.
            return Get<T>(settingName, false, userName);
        }

        /// <summary>
        /// Gets the shared.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingName">Name of the setting.</param>
        /// <returns></returns>
        public static T GetShared<T>(string settingName)
        {
            CatchExecptionForXmlNodeName(settingName);
            // Reads only the shared section; no cashier is involved.
            return Get<T>(settingName, true);
        }

        /// <summary>
        /// Gets the specified variable type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingName">Name of the setting.</param>
        /// <returns></returns>
        public static T Get<T>(string settingName)
        {
            // The section of the cashier now logged in; with nobody logged in it is empty, and the
            // check below throws.
            var userKeyName = GetUserSectionName();
            CatchExecptionForXmlNodeName(settingName);
            CatchExecptionForXmlNodeName(userKeyName);

            return Get<T>(settingName, false, userKeyName);
        }

        public static T Get<T>(string settingName, ICashier cashier)
        {
            // A null cashier gives an empty section, which the check below rejects with an
            // exception.
            var userKeyName = GetUserSectionName(cashier);
            CatchExecptionForXmlNodeName(settingName);
            CatchExecptionForXmlNodeName(userKeyName);

            return Get<T>(settingName, false, userKeyName);
        }

        /// <summary>
        /// Sets the value for the given variable.
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="isGlobal"></param>
        /// <param name="value"></param>
        /// <param name="userName"></param>
        private static void Set<T>(string settingName, bool isGlobal, T value, string userName = null)
        {
            CatchExecptionForXmlNodeName(settingName);
            // userName may be null on the shared path, so it is checked only when given.
            if (userName != null)
            {
                CatchExecptionForXmlNodeName(userName);
            }

            settingName = settingName.Replace(" ", string.Empty);
            if (userName != null)
            {
                userName = userName.Replace(" ", string.Empty);
            }

            if (configDoc == null)
            {
                configDoc = GetConfiguration(true);
            }

            XmlAttribute varNameNode = null;

            // Serialized before the lookup; a serialization failure is logged, and an empty string
            // is encrypted in place of the value.
            var varValue = GetJsonString<T>(value);

            if (isGlobal)
            {
                varNameNode = GetAttributeForKey(CONFIG_GLOBALSETTING, settingName);
                if (varNameNode == null)
                {
                    // Creates the item, and saves the file, only when the key is new in the shared
                    // section.
                    varNameNode = InsertMissingAttribute(configDoc, CONFIG_GLOBALSETTING, settingName);
                }
            }
            else
            {
                varNameNode = GetAttributeForKey(userName, settingName);

                if (varNameNode == null)
                {
                    // The cashier section and any missing parent elements are created on the first
                    // write for that cashier.
                    varNameNode = InsertMissingAttribute(configDoc, userName, settingName);
                }
            }

            // Only the in-memory attribute changes here; an existing key's new value reaches disk
            // on the next SaveConfiguration, which this method does not call.
            if (varNameNode != null)
                varNameNode.Value = Helpers.RHSettingsBase.Encrypt(varValue, ENCRYPTION_KEY);
        }

        /// <summary>
        /// Sets the shared.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingName">Name of the setting.</param>
        /// <param name="value">The value.</param>
        public static void SetShared<T>(string settingName, T value)
        {
            CatchExecptionForXmlNodeName(settingName);
            // Writes only the shared section, which every cashier without their own value for the
            // setting reads.
            Set<T>(settingName, true, value);
        }

        /// <summary>
        /// Sets the specified variable type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="settingName">Name of the setting.</param>
        /// <param name="value">The value.</param>
        public static void Set<T>(string settingName, T value)
        {
            // Writes to the logged-in cashier's section; with nobody logged in the name is empty
            // and the check below throws.
            var userKeyName = GetUserSectionName();
            CatchExecptionForXmlNodeName(settingName);
            if (userKeyName != null)
            {
                CatchExecptionForXmlNodeName(userKeyName);
            }

            Set<T>(settingName, false, value, userKeyName);
        }

        /// <summary>
        /// Clears the preferences.
        /// </summary>
        public static void ClearPreferences()
        {
            var varName = GetUserSectionName();
            if (varName != null)
            {
                // An empty section name, as when no cashier is logged in, throws here before
                // anything is removed.
                CatchExecptionForXmlNodeName(varName);
            }

            if (configDoc == null)
            {
                configDoc = GetConfiguration(true);
            }

            // Removes every item of the current cashier's section and saves; shared settings stay.
            RemoveNodeList(GetNodeListForSection(varName));
            SaveConfiguration();
        }

        #region Json
        /// <summary>
        /// Конвертирует в строку в формате Json
        /// </summary>
        /// <typeparam name="T">Тип значения</typeparam>
        /// <param name="varValue">Передоваемое значение</param>
        /// <returns>Результирующая строка</returns>
        private static string GetJsonString<T>(T varValue)
        {
            var json = string.Empty;
            try
            {
                // A failure, such as a self-referencing object graph, is logged and leaves an
                // empty string.
                json = Newtonsoft.Json.JsonConvert.SerializeObject(varValue);
            }
            catch (Exception ex)
            {
                Service.Logging.Logger.WriteException(ex);
            }
            return json;
        }

        /// <summary>
        /// Конвертирует из строки в формате Json
        /// </summary>
        /// <typeparam name="T">Тип значения</typeparam>
        /// <param name="json">Строка</param>
        /// <returns>Результирующий объект</returns>
        private static T GetJsonObject<T>(string json)
        {
            T retObj;
            try
            {
                retObj = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                Service.Logging.Logger.WriteException(ex);
                // Чтобы ловить в том случае если объект не сериализовался.(старые настройки)
                retObj = default(T);
            }
            return retObj;
        }
        #endregion
        #region Cashier Section

        /// <summary>
        /// Raises an exception if the specified XML parsed nodeName is invalid.
        /// </summary>
        /// <param name="nodeName">The node name.</param>
        private static void CatchExecptionForXmlNodeName(string nodeName)
        {
            // Throws only for a non-null name that is empty or whitespace with no space character,
            // e.g. "" or "\t"; null and names containing spaces pass, and the callers strip the
            // spaces afterwards.
            if (nodeName != null && (string.IsNullOrWhiteSpace(nodeName) && !nodeName.Contains(" ")))
                throw new Exception("Xml node can't be null or contain space");
        }

        /// <summary>
        /// User Section is the node name for xml config file.
        /// It is constructed by combining 'user_' and current cashier number.
        /// </summary>
        /// <returns></returns>
        private static string GetUserSectionName()
        {
            var services = ServiceProvider.Instance;
            // Needs an ISecurity service registered in ServiceProvider; without one, or without a
            // logged-in cashier, the section name is empty.
            if (services.IsRegistered(typeof(ISecurity)))
            {
                var security = (ISecurity)services.GetService(typeof(ISecurity));
                //Checks if the Cashier not null, and is logged in to the system.
                if (security.Cashier != null)
                {
                    var currentCashier = security.Cashier;
                    // Spaces and slashes are stripped so the name stays one XML element and is not
                    // split into nested sections, e.g. number "12/A 3" gives user_12A3.
                    return ("user_" + currentCashier.Number).Replace(" ", "").Replace("/", "");
                }
                return string.Empty;
            }
            return string.Empty;
        }
        private static string GetUserSectionName(ICashier cashier)
        {
            if (cashier != null)
            {
                // The same naming rule, for a cashier passed in directly.
                return ("user_" + cashier.Number).Replace(" ", "").Replace("/", "");
            }
            return string.Empty;
        }

        #endregion
    }
}
