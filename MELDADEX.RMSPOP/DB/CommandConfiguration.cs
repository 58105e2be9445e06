using System;
using System.Data.SqlClient;
using System.Xml.Linq;
using MELDADEX.APP.Core.Shared;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// Reads and writes the store's extended configuration (the one row of ConfigurationExt) on
    /// the application's database.
    /// </summary>
    public class CommandConfiguration
    {
        public ConfigurationModelExt GetConfigurationModelExtData()
        {
            using (var cnn = new SqlConnection(AppSettings.Database.ConnectionString))
            {
                cnn.Open();
                object xml = new SqlCommand("SELECT TOP 1 [XmlData] FROM [ConfigurationExt]", cnn).ExecuteScalar();
                string text = xml == null || xml == DBNull.Value ? null : Convert.ToString(xml);
                return string.IsNullOrWhiteSpace(text) ? new ConfigurationModelExt() : new ConfigurationModelExt(XElement.Parse(text));
            }
        }

        /// <summary>
        /// Writes the document in the caller's transaction; the table gets its row if it has none.
        /// </summary>
        public void SaveConfigurationExtXmlData(SqlTransaction transaction, ConfigurationModelExt model)
        {
            string xml = model.Xml.ToString(SaveOptions.DisableFormatting);
            var update = new SqlCommand("UPDATE [ConfigurationExt] SET [XmlData] = @xml", transaction.Connection, transaction);
            update.Parameters.AddWithValue("@xml", xml);
            if (update.ExecuteNonQuery() == 0)
            {
                var insert = new SqlCommand("INSERT INTO [ConfigurationExt] ([XmlData], [SyncGuid]) VALUES (@xml, NEWID())", transaction.Connection, transaction);
                insert.Parameters.AddWithValue("@xml", xml);
                insert.ExecuteNonQuery();
            }
        }
    }
}
