using MELDADEX.PhysicalInventory.Core.Shared;
using System;
using System.Data.SqlClient;
using System.IO;
using Xunit;

namespace SmallPrograms.Tests
{
    /// <summary>
    /// A new database on the SQL Server stand-in loaded with database/MELDADEXSampleTest.sql, named by a copy
    /// of 092's PhysicalInventory.config that the program's settings (PISettings) load, as its start does.
    /// </summary>
    public sealed class InventoryDatabase : IDisposable
    {
        private readonly string _name = "PhysicalInventoryTests_" + Guid.NewGuid().ToString("N");
        private readonly string _config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");

        public InventoryDatabase()
        {
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PISettings.CONFIG_FILE_NAME));
            File.WriteAllText(_config, shipped.Replace("value=\"MELDADEXSampleTest\"", "value=\"" + _name + "\""));
            PISettings.LoadConfig(_config);
            Execute("master", "create database " + _name);
            Execute(_name, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MELDADEXSampleTest.sql")));
        }

        public object Execute(string catalog, string sql, object parameters = null)
        {
            var builder = new SqlConnectionStringBuilder(PISettings.ConnectionString) { InitialCatalog = catalog };
            using (var connection = new SqlConnection(builder.ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                foreach (var property in parameters?.GetType().GetProperties() ?? new System.Reflection.PropertyInfo[0])
                {
                    command.Parameters.AddWithValue("@" + property.Name, property.GetValue(parameters) ?? DBNull.Value);
                }
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs a statement in the test database; returns the first column of its first row.
        /// </summary>
        public object Execute(string sql, object parameters = null) => Execute(_name, sql, parameters);

        public void Dispose()
        {
            SqlConnection.ClearAllPools();
            Execute("master", "drop database " + _name);
            File.Delete(_config);
        }
    }

    [CollectionDefinition("inventory")]
    public class InventoryCollection : ICollectionFixture<InventoryDatabase>
    {
    }
}
