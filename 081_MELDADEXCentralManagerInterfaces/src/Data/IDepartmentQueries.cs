/*
 * Declares department and category reads, including checks on codes.
 */
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IDepartmentQueries
    {
        Task<IEnumerable<DepartmentModel>> GetDepartmentsAsync();
        Task<DepartmentModel> GetDepartmentByIdAsync(int departmentId);
        Task<CategoryModel> GetCategoryByIdAsync(int categoryId);
        Task<IEnumerable<CategoryModel>> GetCategoriesByDepartmentIdAsync(int departmentId);
        /// <summary>
        /// Both Has checks take the record's own id together with the code and return a bool.
        /// </summary>
        Task<bool> HasOtherDepartmentWithCodeAsync(int departmentId, string code);
        Task<bool> HasOtherDepartmentCategoryWithCodeAsync(int categoryId, string code);
        /// <summary>
        /// An overload of the earlier GetDepartmentByIdAsync that takes a transaction context, so
        /// it can read inside the caller's transaction.
        /// </summary>
        Task<DepartmentModel> GetDepartmentByIdAsync(IMeldadexTransactionContext context, int departmentId);
    }
}
