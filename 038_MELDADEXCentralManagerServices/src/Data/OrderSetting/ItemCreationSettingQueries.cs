/*
 * Reads order settings and number masks, opening each call's connection from the connection string
 * factory and disposing it on return. Two list queries return settings and masks, and three checks
 * turn a single scalar into a yes or no answer.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.OrderSetting;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.OrderSetting
{
    public class ItemCreationSettingQueries : IItemCreationSettingQueries
    {
        private readonly IConnectionStringFactory _csf;
        /// <summary>
        /// Fixed to AppID 1020 and to the three setting IDs 1001, 1002 and 1004. Any other ID
        /// stored under that AppID is not loaded.
        /// </summary>
        private const string SqlSelectInventoryOrderSettingByID = @"SELECT ID, Text, Data,SyncGuid FROM MELDADEX_OrderSetting WHERE AppID = 1020 AND ID in (1001,1002,1004)";

        private const string SqlSelectInvOrderSettingByIDAndAppID = @"SELECT ID, Text, Data,SyncGuid FROM MELDADEX_OrderSetting WHERE AppID = 1020 AND ID = @ID";

        private const string SqlSelectAllMaskOrder = @"SELECT * FROM POP_Mask";

        private const string SqlSelectMaskOrder = @"SELECT count(*) FROM POP_Mask where [Type] = @Type";
        private const string SqlSelectPOPMaskOrder = @"SELECT count(*) FROM POP_Mask";

        public ItemCreationSettingQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<OrderSettingDataModel>> IItemCreationSettingQueries.GetOrderSettingData()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<OrderSettingDataModel>(SqlSelectInventoryOrderSettingByID);
            }
        }

        async Task<IEnumerable<MaskViewModel>> IItemCreationSettingQueries.GetMaskOrderData()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<MaskViewModel>(SqlSelectAllMaskOrder);
            }
        }

        async Task<bool> IItemCreationSettingQueries.HasInvOrderSettingWithIDAndAppIdAsync(int ID, int AppId)
        {

            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Reads the first column of the first matching row, the setting's ID, as an int.
                // No row gives 0 and so false; the result is true only when a row with a positive
                // ID exists under AppID 1020.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectInvOrderSettingByIDAndAppID, new { ID, AppId }) > 0;
            }
        }

        async Task<bool> IItemCreationSettingQueries.HasMaskAync(int Type)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // COUNT(*) always returns one row, so the check is true when at least one mask of
                // this Type exists.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectMaskOrder, new { Type }) > 0;
            }
        }

        async Task<bool> IItemCreationSettingQueries.HasMaskRecordsAync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // True when POP_Mask holds any row of any Type.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectPOPMaskOrder) > 0;
            }
        }
    }
}
