/*
 * Declares writes for departments and their categories inside a caller-supplied transaction
 * context.
 */
using MELDADEX.Central.Models.Item;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IDepartmentCommands
    {
        /// <summary>
        /// Deletes categories by their department id, so a caller removing a department can clear
        /// its categories in the same transaction context before calling DeleteDepartmentAsync.
        /// </summary>
        Task DeleteCategoryByDepartmentIdAsync(IMeldadexTransactionContext context, int departmentId);
        Task DeleteCategoryAsync(IMeldadexTransactionContext context, int categoryId);
        Task UpdateCategoryAsync(IMeldadexTransactionContext context, CategoryModel category);
        /// <summary>
        /// Insert returns the model for both categories and departments, while update and delete
        /// return nothing.
        /// </summary>
        Task<CategoryModel> InsertCategoryAsync(IMeldadexTransactionContext context, CategoryModel category);
        Task DeleteDepartmentAsync(IMeldadexTransactionContext context, int departmentId);
        Task UpdateDepartmentAsync(IMeldadexTransactionContext context, DepartmentModel department);
        Task<DepartmentModel> InsertDepartmentAsync(IMeldadexTransactionContext context, DepartmentModel department);
    }
}
