using System;
using System.Data.SqlClient;
using MELDADEX.Communication.Core.Helpers;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace MELDADEX.Central.Communication.Central.Controllers
{
    /// <summary>
    /// POST api/Guids/UpdateStoreGroup: a store now holds the rows of a table it took from central
    /// (a customer a till added from central): {"store", "table", "syncGuids"}, packed. Each row
    /// joins the store's global catalog, so that the jobs made for the row go to that store too.
    /// </summary>
    public class GuidsController
    {
        private const string SqlJoinCatalog =
            "IF EXISTS (SELECT 1 FROM [GlobalCatalog] WHERE [SyncGuid] = @SyncGuid AND [StoreId] = @StoreId AND [TableName] = @TableName) " +
            "UPDATE [GlobalCatalog] SET [IsActive] = 1, [UpdatedOn] = GETDATE() WHERE [SyncGuid] = @SyncGuid AND [StoreId] = @StoreId AND [TableName] = @TableName " +
            "ELSE INSERT INTO [GlobalCatalog] ([SyncGuid], [StoreId], [TableName], [CreatedOn], [UpdatedOn], [IsActive]) VALUES (@SyncGuid, @StoreId, @TableName, GETDATE(), GETDATE(), 1)";

        private readonly string connectionString;

        public GuidsController(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Map(WebApplication app)
        {
            app.MapPost("api/Guids/UpdateStoreGroup", async (HttpRequest request) =>
            {
                var group = JsonConvert.DeserializeObject<StoreGroup>(DataStringHelper.Decompress(await LookupCustomerController.ReadBody(request)));
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    foreach (var syncGuid in group.SyncGuids)
                    {
                        using (var command = new SqlCommand(SqlJoinCatalog, connection))
                        {
                            command.Parameters.AddWithValue("@SyncGuid", syncGuid);
                            command.Parameters.AddWithValue("@StoreId", group.Store);
                            command.Parameters.AddWithValue("@TableName", group.Table);
                            command.ExecuteNonQuery();
                        }
                    }
                }
                return Results.Ok();
            });
        }

        private class StoreGroup
        {
            public int Store { get; set; }

            public string Table { get; set; }

            public Guid[] SyncGuids { get; set; } = new Guid[0];
        }
    }
}
