/*
 * Loads the POS configuration row and enriches it into the model the rest of the application
 * reads. Configuration_Get reads the first row of the Configuration table and wraps it in
 * configuration options. It then attaches the register whose number comes from
 * RHSettingsBase.RegisterNumber, with its two receipt templates, through RegisterFactory and
 * ReceiptModelFactory. Next it clears the default item tax when an ITransaction service is
 * registered, and last it overlays values parsed from the XML in ConfigurationExt.
 * Configuration_GetBase returns the same row without any of that enrichment, and both are reached
 * through the lazily created Instance singleton.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class ConfigurationFactory : FactoryBase<IConfiguration, ConfigurationModel>,
                                          IConfigurationFactory
    {
        /// <summary>
        /// Element names looked up in the ConfigurationExt XML; the dictionary uses the default
        /// comparer, so they must match in letter case.
        /// </summary>
        private const string DONOTALLOWNEGATIVETENDERING = "DoNotAllowNegativeTendering";
        private const string CODE_RANDOM_WEIGHT_EAN13 = "CodeRandomWeightEAN13";

        private ConfigurationFactory()
        {
        }

        private static IConfigurationFactory instance;
        public static IConfigurationFactory Instance
        {
            get
            {
                // Created on first access and returned on every later call; the constructor is
                // private, so this is the only way to obtain the factory.
                if (instance == null) instance = new ConfigurationFactory();
                return instance;
            }
        }

        protected override string TableName { get { return "Configuration"; } }

        /// <summary>
        /// With TOP(1) and no ORDER BY, the query does not determine which row comes back if the
        /// table holds several.
        /// </summary>
        private const string SQL_SELECT_CONFIGURATION = "SELECT TOP(1) * FROM [Configuration]";
        public IConfiguration Configuration_GetBase()
        {
            var cmd = new SqlCommand(SQL_SELECT_CONFIGURATION);
            return OnGetFirstModel(cmd);
        }
        /// <summary>
        /// Загружает информацию о текущей конфигурации POS-системы.
        /// </summary>
        /// <returns></returns>
        public IConfiguration Configuration_Get()
        {
            var cmd = new SqlCommand(SQL_SELECT_CONFIGURATION);
            var model = OnGetFirstModel(cmd);
            // инициализируем дополнительные опции конфигурации
            model.ConfigurationOptions = new ConfigurationOptionsModel(model);
            // инициализируем данные о кассовом аппарате
            model.Register = RegisterFactory.Instance.GetByNumber(RHSettingsBase.RegisterNumber);
            // загружаем тамплейты печати фискальных чеков
            if (model.Register != null)
            {
                // A receipt ID of 0 means no template is loaded, so Receipt1Template keeps
                // whatever the model already holds.
                if (model.Register?.Receipt1ID != 0)
                {
                    var receipt1 = ReceiptModelFactory.Instance.GetByID(model.Register.Receipt1ID);
                    model.Register.Receipt1Template = receipt1;
                }
                if (model.Register?.Receipt2ID != 0)
                {
                    var receipt2 = ReceiptModelFactory.Instance.GetByID(model.Register.Receipt2ID);
                    model.Register.Receipt2Template = receipt2;
                }
            }
            // сбрасываем налог по умолчанию для товаров
            if (ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
            {
                var transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
                // The reset happens only when an ITransaction service is registered; without one,
                // DefaultItemTax keeps the value read from the table.
                model.DefaultItemTax = null;
            }
            //Запихиваем расширеную конфигурацию в модель
            GetExternalModel(model);
            return model;
        }

        private const string UPDATE_INCREASE_NEXTAUTOACCOUNTNUMBER_AFTER_CREATED_NEW_CUSTOMER = "update configuration set NextAutoAccountNumber = @NextAutoAccountNumber";

        /// <summary>
        /// Сохраняет значение, используемое для генерирования номера лицевого счета в соответствии с настройками конфигурации.
        /// </summary>
        public void IncreaseNextAutoAccountNumberAfterCreateNewCustomer(IConfiguration configuration)
        {
            // Persists the NextAutoAccountNumber already held by the passed model and does not
            // increment it, so the caller must advance the value first. The UPDATE has no WHERE
            // clause and writes every row of the Configuration table.
            var cmd = new SqlCommand(UPDATE_INCREASE_NEXTAUTOACCOUNTNUMBER_AFTER_CREATED_NEW_CUSTOMER);
            cmd.Parameters.AddWithValue("@NextAutoAccountNumber", configuration.NextAutoAccountNumber);
            OnExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Заполняет модель информацией из таблицы ConfigurationExt
        /// </summary>
        /// <param name="configuration">Модель</param>
        private void GetExternalModel(IConfiguration configuration)
        {
            var sqlSelect = "SELECT XmlData FROM [ConfigurationExt]";
            string xml = DbHelper.ExecuteScalar(RHSettingsBase.ConnectionString, sqlSelect);
            // A null, empty or whitespace XmlData leaves DoNotAllowNegativeTendering and
            // CodeRandomWeightEAN13 untouched on the model.
            if (!string.IsNullOrWhiteSpace(xml))
            {
                var properties = LoadExtendedProperties(xml);
                if (properties.ContainsKey(DONOTALLOWNEGATIVETENDERING))
                {
                    var val = false;
                    // Accepts "true" or "false" in any letter case, then falls back to treating
                    // "1" as true; any other text, such as "0" or "yes", gives false.
                    if(!bool.TryParse(properties[DONOTALLOWNEGATIVETENDERING], out val))
                    {
                        val = properties[DONOTALLOWNEGATIVETENDERING] == "1";
                    }
                    configuration.DoNotAllowNegativeTendering = val;
                }
                if(properties.ContainsKey(CODE_RANDOM_WEIGHT_EAN13))
                {
                    configuration.CodeRandomWeightEAN13 = properties[CODE_RANDOM_WEIGHT_EAN13];
                }
            }
        }
        private Dictionary<string, string> LoadExtendedProperties(string xml)
        {
            var pairs = new Dictionary<string, string>();
            try
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities referenced by
                // the stored XML.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);
                // Selects each child element of a root element named Configuration, so
                // <Configuration><A>1</A></Configuration> maps A to "1"; a repeated element name
                // keeps its last value.
                var extNode = xmlDoc.SelectNodes("Configuration/*");
                foreach (XmlNode itemProp in extNode)
                {
                    var name = itemProp.Name;
                    pairs[name] = itemProp.InnerText;
                }
                return pairs;
            }
            catch
            {
                // Any exception, such as malformed XML, returns the pairs gathered so far (usually
                // none), so bad extended data does not throw out of this method.
                return pairs;
            }
        }
        private string GetCodeRandomWeightEAN13()
        {
            // Reads the CodeRandomWeightEAN13 property from the RandomWeightXmlData column with an
            // XQuery, and ISNULL turns a missing property into an empty string. A null or empty
            // scalar result is also returned as string.Empty.
            string sqlSelect = @"SELECT Isnull(RandomWeightXmlData.value('(ExtendedProperties/Property[@Name=""CodeRandomWeightEAN13""][1])[1]','nvarchar(100)'),'') as CodeRandomWeightEAN13
                                        FROM CONFIGURATIONEXT";

            var weigtEan13 = DbHelper.ExecuteScalar(RHSettingsBase.ConnectionString, sqlSelect); ;
            if (string.IsNullOrEmpty(weigtEan13))
                return string.Empty;
            return weigtEan13;
        }
    }
}
