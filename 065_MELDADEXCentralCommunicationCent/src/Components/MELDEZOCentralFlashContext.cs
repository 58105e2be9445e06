/*
 * Shared flash context for the central. After the base initialisation, it empties the
 * global-distribution entry of the vault mapper. It also expands a grouped destination into one
 * destination per store. OnBreakdownDestination gets the store list either from the data manager
 * or from the destination itself. It waits for the asynchronous lookup to finish, then yields each
 * store ID as its own Destination.
 */
using MELDADEX.Central.Communication.Central.Managers;
using MELDADEX.Central.Data.Managers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Components
{
    public class MELDEZOCentralFlashContext : MELDADEXFlashContext
    {
        #region [singleton]
        private static MELDEZOCentralFlashContext instance;
        public static MELDEZOCentralFlashContext Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDEZOCentralFlashContext();
                }
                return instance;
            }
        }
        #endregion

        protected override void OnInitialize(MELDADEXFlashContextInitArgument argument)
        {
            base.OnInitialize(argument);
            // Runs after base.OnInitialize so that the clearing acts on what the base has already
            // placed in VaultsMapper.
            BuildComposeVaultMapper();
        }

        protected override IEnumerable<Destination> OnBreakdownDestination(Destination destination)
        {
            // A single destination passes through unchanged, and only grouped destinations are
            // expanded.
            if (destination.IsSingleDestination)
            {
                yield return destination;
            }
            else
            {
                // Task.Run with GetAwaiter().GetResult() lets this iterator, which cannot await,
                // use the asynchronous lookups. The branches are tried in order: global
                // distribution, store group, global catalog, and otherwise the destination's own
                // StoreID.
                var storeList = Task.Run(async () =>
                {
                    if (destination.IsGlobalDistribution)
                    {
                        return await MELDEZODataManager.Instance.GetActiveStores();
                    }
                    if (destination.IsStoreGroup)
                    {
                        return destination.StoreList;
                    }
                    if (destination.IsGlobalCatalog)
                    {
                        var gcEntity = destination.GetGlobalCatalogEntity();
                        // With a catalog entity, the central is appended to that entity's stores
                        // when absent, so the central is always included; for example, stores [3,
                        // 7] become [3, 7, Central]. With an empty entity, only the central is
                        // returned.
                        if (!gcEntity.IsEmpty())
                        {
                            var globalStoreList = await MELDEZODataManager.Instance.GetCurrentStoresOfGCEntity(gcEntity.TableName, gcEntity.SyncGuid.ToString());
                            if (!globalStoreList.Contains((int)Destination.Central))
                            {
                                globalStoreList.Add((int)Destination.Central);
                            }
                            return globalStoreList;
                        }
                        else
                        {
                            return new List<int> { (int)Destination.Central };
                        }
                    }
                    return new List<int> { destination.StoreID };
                }).GetAwaiter().GetResult();

                foreach (var storeID in storeList)
                {
                    yield return new Destination(storeID);
                }
            }
        }

        private void BuildComposeVaultMapper()
        {
            // Empties the collection held under Destination.GlobalDistribution while keeping the
            // key itself.
            VaultsMapper[Destination.GlobalDistribution].Clear();
        }
    }
}
