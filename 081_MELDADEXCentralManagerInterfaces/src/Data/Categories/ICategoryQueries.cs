/*
 * Read-only contract that asynchronously returns category rows already shaped as CategoryView
 * objects for display.
 */
using MELDADEX.Central.Manager.ViewModels;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Categories
{
  public interface ICategoryQueries
  {
    Task<IEnumerable<CategoryView>> GetCategoryViewsAsync();
  }
}
