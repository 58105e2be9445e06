using System;
using System.Collections.Generic;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class GridControllerLocator
    {
        // Fields ###########################################################################################################

        private readonly IServiceFactory _serviceFactory;

        // Static fields ####################################################################################################

        private static readonly Dictionary<DataSourceKind, Type> GridControllerTypeByDataSourceKind
            = new Dictionary<DataSourceKind, Type> { { DataSourceKind.ActiveReport, typeof(ReportsGridController) } };

        // CONSTRUCTORS #####################################################################################################

        public GridControllerLocator(IServiceFactory serviceFactory)
        {
            _serviceFactory = serviceFactory;
        }

        // Methods ##########################################################################################################

        // This method will look for the GridController by name first, then by the data source kind.
        public IGridController GetController(DataSourceKind dsk)
        {
            // Try finding the controller by its type name.
            Type controlerType = Type.GetType("MELDADEX.Central.Manager.UiControllers." + dsk + "GridController, MELDADEX.Central.Manager.UiControllers", throwOnError: false);
            if (controlerType != null)
            {
                // If the resolved object is not an IGridController, the lookup falls through to
                // the dictionary.
                var instance = _serviceFactory.Resolve(controlerType) as IGridController;
                if (instance != null)
                {
                    return instance;
                }
            }

            // Try finding the controller by using data source kind.
            return GridControllerTypeByDataSourceKind.TryGetValue(dsk, out controlerType) ? _serviceFactory.Resolve(controlerType) as IGridController : null;
        }
    }
}
