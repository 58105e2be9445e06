using System;
using System.Reflection;
using System.Windows;
using MELDADEX.Framework.MVVM.Attributes;
using MELDADEX.Framework.UI.MVVM;
using Microsoft.Extensions.DependencyInjection;

namespace MELDADEX.Framework.MVVM.Managers
{
    /// <summary>
    /// Shows views in the program's main window, each with the view model its ViewModel attribute
    /// names.
    /// </summary>
    public static class ViewManager
    {
        public static IServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// Makes the view the main window's content.
        /// </summary>
        public static IView ActiveView(IView view)
        {
            AttachViewModel(view);
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.Content = view;
            }
            return view;
        }

        /// <summary>
        /// Gives the view its view model, where it has none: the registered component of the type
        /// the attribute names, else a new one.
        /// </summary>
        public static object AttachViewModel(IView view)
        {
            var type = view.GetType().GetCustomAttribute<ViewModelAttribute>()?.ViewModelType;
            if (view.DataContext == null && type != null)
            {
                view.DataContext = ServiceProvider?.GetService(type) ?? ActivatorUtilities.CreateInstance(ServiceProvider, type);
            }
            return view.DataContext;
        }
    }
}
