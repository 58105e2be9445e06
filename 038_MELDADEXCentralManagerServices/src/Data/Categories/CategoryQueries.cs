/*
 * Reads every category together with the name of its department. Each call opens a fresh SQL
 * connection from the injected factory, and Dapper maps the joined columns onto CategoryView
 * objects by name.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Categories;

using MELDADEX.Central.Manager.ViewModels;

using System.Data.SqlClient;
using System.Collections.Generic;
using System.Threading.Tasks;



namespace MELDADEX.Central.Manager.Services.Data.Categories
{
    public sealed class CategoryQueries : ICategoryQueries
    {
        /// <summary>
        /// The inner join drops any category whose DepartmentID matches no department row, so such
        /// categories never appear in the result.
        /// </summary>
        private const string SqlSelectCategoryViews =
            @"
            SELECT 
	            c.ID,
	            c.Code,
	            c.Name,
	            c.DepartmentID,
	            d.Name as DepartmentName
            FROM Category c
            INNER JOIN Department d ON c.DepartmentID=d.ID";

        readonly IConnectionStringFactory _csf;

        public CategoryQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<CategoryView>> ICategoryQueries.GetCategoryViewsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return await sql.QueryAsync<CategoryView>(SqlSelectCategoryViews);
            }
        }
    }
}
