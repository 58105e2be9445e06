/*
 * Reads dimension headers and their detail rows from the MELDADEX_ICW_Dimension and
 * MELDADEX_ICW_DimDetail tables using Dapper. Each method opens and disposes its own connection
 * from the injected factory, so calls are independent and may run in any order.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Threading.Tasks;
    using Dapper;
    using MELDADEX.Central.Manager.Interfaces.Data;
    using MELDADEX.Central.Models;

    public sealed class DimentionMatrixICWQueries : IDimentionMatrixICWQueries
    {                
        private readonly IConnectionStringFactory _csf;

        public DimentionMatrixICWQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }
        #region Queries for Dimension
        /// <summary>
        /// Only Type 1 rows are selected, so every returned Type is 'D'; rows come back in ID
        /// order.
        /// </summary>
        private const string SqlSelectDim = "SELECT ID, Title, CASE WHEN Type = 1 THEN 'D' Else '' END As Type FROM MELDADEX_ICW_Dimension where Type = 1 ORDER BY ID";
        async  Task<IEnumerable<ICW_DimensionModel>> IDimentionMatrixICWQueries.GetDimAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ICW_DimensionModel>(SqlSelectDim);
            }
        }

        /// <summary>
        /// Unlike the list query there is no Type filter here, so any Type other than 1 reads as
        /// 'A'. Returns null when no row has the ID.
        /// </summary>
        private const string SqlSelectDimByID = "SELECT ID, Title, CASE WHEN Type = 1 THEN 'D' Else 'A' END As Type FROM MELDADEX_ICW_Dimension where ID=@RowID";
        async Task<ICW_DimensionModel> IDimentionMatrixICWQueries.GetDimByIDAsync(int DID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<ICW_DimensionModel>(SqlSelectDimByID, new { RowID = DID });
            }
        } 
        #endregion

     
        #region Queries for Dimension detail

        private const string SqlSelectDimMaxID = "SELECT MAX(ID) as ID FROM MELDADEX_ICW_Dimension";

        /// <summary>
        /// Returns every detail row of the given dimension in ID order, or an empty sequence when
        /// it has none.
        /// </summary>
        private const string SqlSelectDimDetailsbyID = "SELECT * from MELDADEX_ICW_DimDetail where DimID = @ID order by ID";
        async Task<IEnumerable<ICW_DimDetailModel>> IDimentionMatrixICWQueries.GetDimDetailsByIDAsync(int DID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ICW_DimDetailModel>(SqlSelectDimDetailsbyID, new { ID = DID });
            }
        }

        #endregion
    }
}
