/*
 * Loads the store groups of one entity record into a view model: InitializeAsync keeps the view
 * and fills its StoreGroups from a query keyed by entity name, the record ID carried in the detail
 * context and a primary-key field name.
 */
using MELDADEX.Central.Manager.Interfaces.Data.EntityStoreGroups;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.IoC;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class EntityStoreGroupsController
    {
        private IDataProvider _dataProvider;
        private IEntityStoreGroupsCommands _commands;
        private IEntityStoreGroupsQueries _queries;

        IEntityStoreGroupsViewModel _view;
        string _entityName;

        public EntityStoreGroupsController(IDataProvider dataProvider,
            IEntityStoreGroupsQueries querires,
            IEntityStoreGroupsCommands commands)
        {
            _dataProvider = dataProvider;
            _queries = querires;
            _commands = commands;
        }

        /// <summary>
        /// pkFieldName defaults to "ID"; pass another name when the entity's key column is named
        /// differently.
        /// </summary>
        public async Task InitializeAsync(IEntityStoreGroupsViewModel viewModel, string entityName, DetailContext ctx,string pkFieldName="ID")
        {
            _view = viewModel;
            _view.StoreGroups = await _queries.GetEntityStoreGroupsByIDAsync(entityName, ctx.ID,pkFieldName);
        }
    }
}
