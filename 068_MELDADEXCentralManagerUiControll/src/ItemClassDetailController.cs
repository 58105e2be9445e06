/*
 * Fills a view's matrix list with item class rows. InitializeAsync stores the view, item class and
 * context, then awaits _SetMatrixItems. That method fetches records through the item class
 * queries, projects each to a row of selected fields and gives the ToDataSet result to the view.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ItemClassDetailController : BaseDetailController<MaskDetailContex>
    {

        IItemClassViewModel _view;
        ItemClassModel _ItemClass;
        MaskDetailContex _context;
        private readonly IDataProvider _data;
        
        IItemClassQueries _ICQueries;

        public ItemClassDetailController(IDataProvider data, IItemClassQueries ICQueries)
        {
            _data = data;
            _ICQueries = ICQueries;
        }

        /// <summary>
        /// The view must be stored before the matrix load, because the load writes into it; the
        /// returned task completes only after the list is assigned.
        /// </summary>
        public async Task InitializeAsync(IItemClassViewModel view, MaskDetailContex context, ItemClassModel ItemClass)
        {
            _view = view;
            _ItemClass = ItemClass;
            _context = context;
            await _SetMatrixItems();

        }
        
        public async Task _SetMatrixItems()
        {
            try
            {

                var ItemClassList = await _ICQueries.GetItemsClassUnionICWItemClass();
                // Only these twelve fields reach the view; a field added to the model must also be
                // added here to be shown.
                _view.MatrixItemsList = ItemClassList.
                    Select(d=> new 
                    {
                        ID =d.ID,
                        ItemLookupCode = d.ItemLookupCode,
                        Description = d.Description,
                        Dimensions = d.Dimensions,
                        Title1 = d.Title1,
                        Title2 = d.Title2,
                        Title3 = d.Title3,
                        ClassType = d.ClassType,
                        UseComponentPrice = d.UseComponentPrice,
                        DepartmentID = d.DepartmentID,
                        SupplierID = d.SupplierID,
                        CategoryID = d.CategoryID
                    }).ToDataSet();

            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so query or conversion failures
                // reach the caller unchanged and the view keeps its previous list.
                throw;
            }
        }
    }
}
