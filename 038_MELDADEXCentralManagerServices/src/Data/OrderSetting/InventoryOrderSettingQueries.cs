/*
 * Read-only lookups for order settings and order-number masks. Each method opens its own SQL
 * connection from the connection string factory and disposes it when the call returns. None of
 * them take a transaction context, so they run outside any transaction a caller of the command
 * class has open. The Has methods reduce a scalar result to a boolean, where no row or a zero
 * value gives false.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.OrderSetting;
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.OrderSetting
{
    public class InventoryOrderSettingQueries : IInventoryOrderSettingQueries
    {
        private readonly IConnectionStringFactory _csf;

        public InventoryOrderSettingQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        /// <summary>
        /// Returns a fixed set of three settings rows under one AppID. The query has no parameters.
        /// </summary>
        private const string SqlSelectInventoryOrderSettingByID = "SELECT ID, Text, Data,SyncGuid FROM MELDADEX_OrderSetting WHERE AppID = 1020 AND ID in (1001,1002,1004)";

        private const string SqlSelectInvOrderSettingByIDAndAppID = "SELECT ID, Text, Data,SyncGuid FROM MELDADEX_OrderSetting WHERE AppID = 1020 AND ID = @ID";

        private const string SqlSelectAllMaskOrder = "SELECT * FROM POP_Mask";
         
        private const string SqlSelectMaskOrder = "SELECT count(*) FROM POP_Mask where [Type] = @Type";

        private const string SqlSelectPOPMaskOrder = "SELECT count(*) FROM POP_Mask";

        async Task<IEnumerable<OrderSettingDataModel>> IInventoryOrderSettingQueries.GetOrderSettingData()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The QueryAsync result is awaited before the using block ends, so the connection
                // stays open until the rows have been read.
                return await sql.QueryAsync<OrderSettingDataModel>(SqlSelectInventoryOrderSettingByID);
            }

        }

        async Task<IEnumerable<MaskViewModel>> IInventoryOrderSettingQueries.GetMaskOrderData()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<MaskViewModel>(SqlSelectAllMaskOrder);
            }

        }

        async Task<bool> IInventoryOrderSettingQueries.HasInvOrderSettingWithIDAndAppIdAsync(int ID, int AppId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The SELECT returns ID as its first column, which becomes the int result. A
                // matching row with a positive ID gives true, and no match gives the default 0 and
                // therefore false.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectInvOrderSettingByIDAndAppID, new { ID, AppId }) > 0;
            }

        }
        async Task<bool> IInventoryOrderSettingQueries.HasMaskAync(int Type)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The count of masks with this Type decides the result. Any count of 1 or more
                // gives true.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectMaskOrder, new {Type}) > 0;
            }

        }

        async Task<bool> IInventoryOrderSettingQueries.HasMaskRecordsAync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Checks whether the POP_Mask table holds any rows at all. An empty table gives a
                // count of 0 and false.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectPOPMaskOrder) > 0;
            }

        }
    }
}
