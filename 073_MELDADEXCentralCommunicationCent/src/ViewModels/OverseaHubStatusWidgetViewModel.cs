/*
 * Keeps a live table of oversea hub statuses keyed by Destination and exposes it through a
 * filterable collection view, with StoreFilters holding the matching choices plus a key 0 "All"
 * entry. Each dashboard update, run on the main thread, brings the dictionary in line with the
 * package: it drops vanished keys, updates or adds the rest, then drops stores from the inactive
 * list. The inactive list is loaded from the database each time the view loads. A null package
 * resets the table to empty. Changing StoreFilter re-applies the filter, and a value of 0 shows
 * every status.
 */
using MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Models;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.MVVM.Attributes;
using MELDADEX.Framework.UI;
using MELDADEX.Framework.UI.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;

namespace MELDADEX.Central.Communication.Central.Assistant.ViewModels
{
    public class OverseaHubStatusWidgetViewModel : DashboardWidgetViewModel
    {
        #region Fields

        private int storeFilter;
        /// <summary>
        /// Stays null until GetInactiveStores succeeds; updates skip the inactive removal while it
        /// is null or empty.
        /// </summary>
        private List<int> inactiveStores;
        ObservableDictionary<int, MELDADEXFlashOverseaHubStatus> overseaHubStatuses;

        #endregion

        #region Ctor
        public OverseaHubStatusWidgetViewModel()
        {
            this.overseaHubStatuses = new ObservableDictionary<int, MELDADEXFlashOverseaHubStatus>();
            // The view is built over the live Values collection, so dictionary changes appear in
            // it once Refresh is called.
            this.OverseaHubStatuses = CollectionViewSource.GetDefaultView(this.overseaHubStatuses.Values);

            this.OverseaHubStatuses.Filter = new Predicate<object>(OverseaHubStatusesFiltered);

            this.StoreFilters = new ObservableDictionary<int, string>();
            // Key 0 stands for "All"; OverseaHubStatusesFiltered treats StoreFilter 0 as no
            // filtering.
            this.StoreFilters.Add(0, "All");
        }

      
        #endregion

        #region Properties

        public ObservableDictionary<int, string> StoreFilters { get; }
        public ICollectionView OverseaHubStatuses { get; }

        public int StoreFilter
        {
            get => this.storeFilter;
            set => SetProperty(ref this.storeFilter, value);
        }

        #endregion

        #region Methods
        protected override Task OnNotifyDataChanged(MELDEZODashboardDataPackage dashboardData)
        {
            // The dictionary and StoreFilters feed bound UI, so all changes to them are made
            // inside this main-thread callback.
            ThreadHelper.RunInMainThread(() =>
            {
                if (dashboardData != null)
                {
                    // ToDictionary throws if two statuses in the package share a Destination.
                    var keyValuePairs = dashboardData.OverseaHubStatuses.ToDictionary(o => o.Destination);

                    //Which are existing in dictionary but no longer in the data set, remove them
                    foreach (var key in this.overseaHubStatuses.Keys.ToList())
                    {
                        if (!keyValuePairs.ContainsKey(key))
                        {
                            // The keys were copied with ToList above, so this removal does not
                            // alter the collection being enumerated. StoreFilters is kept in step
                            // under the same key.
                            this.overseaHubStatuses.Remove(key);
                            this.StoreFilters.Remove(key);
                        }
                    }

                    //Change the values of the existing keys' value or add new pair.
                    foreach (var status in dashboardData.OverseaHubStatuses)
                    {
                        if (this.overseaHubStatuses.ContainsKey(status.Destination))
                        {
                            // This replaces only the value; the filter entry for this destination
                            // already exists.
                            this.overseaHubStatuses[status.Destination] = status;
                        }
                        else
                        {
                            this.overseaHubStatuses.Add(status.Destination, status);
                            // The filter label is the destination number written as text.
                            this.StoreFilters.Add(status.Destination, $"{status.Destination}");
                        }
                    }

                    //Should also remove stores no longer presenting in the Store table with Inactive flag 1.
                    if (this.inactiveStores != null && this.inactiveStores.Count > 0)
                    {
                        // This runs after the adds, so an inactive store that appears in the
                        // package is added and then dropped in the same pass; for example, a
                        // package with 5 and 7 and an inactive list of 7 leaves only 5.
                        foreach (var store in this.inactiveStores)
                        {
                            if (this.overseaHubStatuses.ContainsKey(store))
                            {
                                this.overseaHubStatuses.Remove(store);
                                this.StoreFilters.Remove(store);
                            }

                        }
                    }
                }
                else
                {
                    // A null package empties both collections and restores only the "All" filter
                    // entry.
                    this.overseaHubStatuses.Clear();
                    this.StoreFilters.Clear();
                    this.StoreFilters.Add(0, "All");
                }

                // Refresh re-applies OverseaHubStatusesFiltered to the updated values.
                this.OverseaHubStatuses.Refresh();
            });

            return base.OnNotifyDataChanged(dashboardData);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Only StoreFilter changes trigger a refresh; other property changes leave the view as
            // it is.
            if (propertyName == nameof(StoreFilter))
            {
                this.OverseaHubStatuses.Refresh();
            }
        }

        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();

            // The call is not awaited, so the view continues loading while the query runs, and
            // updates that arrive before it finishes see inactiveStores as null.
            GetInactiveStores();
        }

        bool OverseaHubStatusesFiltered(object obj)
        {
            if (this.StoreFilter == 0)
                return true;

            // Items that are not status objects always pass the filter.
            if (!(obj is MELDADEXFlashOverseaHubStatus status))
                return true;

            // Example: with StoreFilter 12, only the status whose Destination is 12 stays visible.
            return status.Destination == this.StoreFilter;
        }

        async void GetInactiveStores()
        {
            var sql = "SELECT [ID] FROM [Store] WHERE [Inactive] = 1";

            try
            {
                this.inactiveStores = await DataHelpers.QueryAsync<int>(((MELDADEXFlashServiceConfig)AssistantContext.Config).MainDatabaseConnectionString, sql);
            }
            catch (Exception)
            {
                // A failed query leaves inactiveStores null, so updates skip the inactive removal.
            }
        } 
        #endregion
    }
}
