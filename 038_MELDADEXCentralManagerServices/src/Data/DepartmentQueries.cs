/*
 * Reads departments and categories with Dapper. Most methods open their own SqlConnection from the
 * connection-string factory and dispose it when the query ends. One overload of
 * GetDepartmentByIdAsync instead runs on the caller's connection and transaction. The two
 * duplicate-code checks count rows that have the same Code while leaving out the row's own ID,
 * then turn that count into a bool.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class DepartmentQueries : IDepartmentQueries
    {
        private const string SqlSelectDepartments = @"SELECT * FROM Department ORDER BY Code";

        private const string SqlSelectDepartmentById = @"SELECT * FROM Department WHERE ID = @ID ORDER BY Code";

        /// <summary>
        /// A department being saved again with its own code is not counted, because its ID is left
        /// out. An ID that matches no row means every department with that code is counted.
        /// </summary>
        private const string SqlSelectNumberDepartmentsByCode = @"SELECT COUNT(*) FROM Department WHERE Code = @Code AND ID <> @DepartmentId";

        /// <summary>
        /// This check covers the whole Category table with no DepartmentID filter, so codes are
        /// compared across all departments.
        /// </summary>
        private const string SqlSelectNumberDepartmentCategoriesByCode = @"SELECT COUNT(*) FROM Category WHERE Code = @Code AND ID <> @CategoryId";

        private const string SqlSelectCategoryById = @"SELECT * FROM Category WHERE ID = @ID ORDER BY Name";

        private const string SqlSelectCategoriesByDepartmentId = @"SELECT * FROM Category WHERE DepartmentID = @DepartmentID ORDER BY Name";

        /// <summary>
        /// Asked for a connection string on every call; no connection is kept between calls.
        /// </summary>
        private readonly IConnectionStringFactory _csf;

        public DepartmentQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        /// <summary>
        /// Dapper's QueryAsync buffers results by default, so the rows are read into memory before
        /// the using block closes the connection.
        /// </summary>
        async Task<IEnumerable<DepartmentModel>> IDepartmentQueries.GetDepartmentsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return await sql.QueryAsync<DepartmentModel>(SqlSelectDepartments);
            }
        }

        async Task<bool> IDepartmentQueries.HasOtherDepartmentWithCodeAsync(int departmentId, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // COUNT(*) always returns exactly one row. The "> 0" turns it into a bool, so a
                // count of 2 and a count of 1 give the same true.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectNumberDepartmentsByCode, new
                {
                    DepartmentId = departmentId,
                    Code = code
                }) > 0;
            }
        }

        async Task<bool> IDepartmentQueries.HasOtherDepartmentCategoryWithCodeAsync(int categoryId, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectNumberDepartmentCategoriesByCode, new
                {
                    CategoryId = categoryId,
                    Code = code
                }) > 0;
            }
        }

        async Task<IEnumerable<CategoryModel>> IDepartmentQueries.GetCategoriesByDepartmentIdAsync(int departmentId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return
                    await
                        sql.QueryAsync<CategoryModel>(SqlSelectCategoriesByDepartmentId, new
                        {
                            DepartmentID = departmentId
                        });
            }
        }

        /// <summary>
        /// QueryFirstOrDefaultAsync gives null when no department has this ID.
        /// </summary>
        async Task<DepartmentModel> IDepartmentQueries.GetDepartmentByIdAsync(int departmentId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return
                    await
                        sql.QueryFirstOrDefaultAsync<DepartmentModel>(SqlSelectDepartmentById, new
                        {
                            ID = departmentId
                        });
            }
        }

        /// <summary>
        /// Uses the caller's open connection and transaction, so it can see changes made earlier in
        /// that transaction that are not yet committed. It neither opens nor disposes the
        /// connection.
        /// </summary>
        async Task<DepartmentModel> IDepartmentQueries.GetDepartmentByIdAsync(IMeldadexTransactionContext context,
            int departmentId)
        {
            return
                    await context.Connection.QueryFirstOrDefaultAsync<DepartmentModel>(SqlSelectDepartmentById,
                        new
                        {
                            ID = departmentId
                        }, context.Transaction);
        }

        /// <summary>
        /// Returns null when no category matches the ID.
        /// </summary>
        async Task<CategoryModel> IDepartmentQueries.GetCategoryByIdAsync(int categoryId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return
                    await
                        sql.QueryFirstOrDefaultAsync<CategoryModel>(SqlSelectCategoryById, new
                        {
                            ID = categoryId
                        });
            }
        }
    }
}
