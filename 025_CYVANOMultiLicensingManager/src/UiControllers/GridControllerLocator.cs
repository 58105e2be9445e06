/*
 * Finds the grid controller for a data source kind in two ways. It first builds a type name from
 * the kind and asks the service factory to resolve it. If that fails, it looks the kind up in a
 * static kind-to-type map. It returns null when neither way gives an IGridController.
 */
#region

using MELDADEX.Central.Manager.ViewModels;
using System;
using System.Collections.Generic;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.ViewModels;

#endregion

namespace CYVANO.MultiLicensingManager.UiControllers
{
    /// <summary>
    /// This class defines locator for all grid controllers in whole application
    /// </summary>
    public sealed class GridControllerLocator
    {
        private static readonly Dictionary<DataSourceKind, Type> GridControllerTypeByDataSourceKind = new Dictionary<DataSourceKind, Type>();
        private readonly IServiceFactory _serviceFactory;

        public GridControllerLocator(IServiceFactory serviceFactory)
        {
            _serviceFactory = serviceFactory;
        }

        public IGridController GetController(DataSourceKind dsk)
        { 
            // The type name is the namespace, the enum name of the kind and "GridController".
            // Passing false makes Type.GetType return null for an unknown type instead of
            // throwing.
            Type type = Type.GetType("CYVANO.MultiLicensingManager.UiControllers." + dsk + "GridController, RRMultiLicensingManager", false);
            if (type != null)
            {
                if (_serviceFactory.Resolve(type) is IGridController controller)
                {
                    return controller;
                }
            }
            // This fallback is also reached when the named type exists but resolves to something
            // that is not an IGridController.
            if (!GridControllerTypeByDataSourceKind.TryGetValue(dsk, out type))
            {
                return null;
            }
            return _serviceFactory.Resolve(type) as IGridController;
        }
    }
}
