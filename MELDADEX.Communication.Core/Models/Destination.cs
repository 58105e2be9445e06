using System;
using System.Collections.Generic;
using System.Linq;

namespace MELDADEX.Communication.Core.Models
{
    /// <summary>
    /// Where a job goes: one store (Central is store 0), every store, a group of stores, or the
    /// stores that hold one global catalog entity. Two destinations are equal when they name the
    /// same target.
    /// </summary>
    public class Destination : IEquatable<Destination>
    {
        private const int GlobalDistributionID = -1;
        private const int StoreGroupID = -2;
        private const int GlobalCatalogID = -3;

        private readonly GlobalCatalogEntity globalCatalogEntity;

        public static Destination Central => new Destination(0);

        public static Destination GlobalDistribution => new Destination(GlobalDistributionID);

        public Destination(int storeID)
        {
            StoreID = storeID;
            StoreList = new List<int>();
        }

        public Destination(IEnumerable<int> storeList) : this(StoreGroupID)
        {
            StoreList = storeList.ToList();
        }

        public Destination(GlobalCatalogEntity entity) : this(GlobalCatalogID)
        {
            globalCatalogEntity = entity;
        }

        public int StoreID { get; }

        public List<int> StoreList { get; }

        public bool IsSingleDestination => StoreID >= 0;

        public bool IsGlobalDistribution => StoreID == GlobalDistributionID;

        public bool IsStoreGroup => StoreID == StoreGroupID;

        public bool IsGlobalCatalog => StoreID == GlobalCatalogID;

        public GlobalCatalogEntity GetGlobalCatalogEntity()
        {
            return globalCatalogEntity ?? new GlobalCatalogEntity();
        }

        public static explicit operator int(Destination destination)
        {
            return destination.StoreID;
        }

        public bool Equals(Destination other)
        {
            return other != null && StoreID == other.StoreID && StoreList.SequenceEqual(other.StoreList)
                && Equals(GetGlobalCatalogEntity(), other.GetGlobalCatalogEntity());
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Destination);
        }

        public override int GetHashCode()
        {
            return StoreID;
        }

        public override string ToString()
        {
            if (IsStoreGroup)
            {
                return string.Join(",", StoreList);
            }
            return IsGlobalCatalog ? $"{globalCatalogEntity.TableName}:{globalCatalogEntity.SyncGuid}" : StoreID.ToString();
        }
    }
}
