using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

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
        private const int NoneID = -4;

        private readonly GlobalCatalogEntity globalCatalogEntity;

        public static Destination Central => new Destination(0);

        public static Destination GlobalDistribution => new Destination(GlobalDistributionID);

        /// <summary>
        /// The stores that hold the job's rows in the global catalog.
        /// </summary>
        public static Destination GlobalCatalog => new Destination(GlobalCatalogID);

        /// <summary>
        /// No destination given: the sender picks it (the entity's store groups, else every store).
        /// </summary>
        public static Destination None => new Destination(NoneID);

        [JsonConstructor]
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

        [JsonIgnore]
        public bool IsSingleDestination => StoreID >= 0;

        [JsonIgnore]
        public bool IsToCentral => StoreID == 0;

        [JsonIgnore]
        public bool IsGlobalDistribution => StoreID == GlobalDistributionID;

        [JsonIgnore]
        public bool IsStoreGroup => StoreID == StoreGroupID;

        [JsonIgnore]
        public bool IsGlobalCatalog => StoreID == GlobalCatalogID;

        public GlobalCatalogEntity GetGlobalCatalogEntity()
        {
            return globalCatalogEntity ?? new GlobalCatalogEntity();
        }

        public static explicit operator int(Destination destination)
        {
            return destination.StoreID;
        }

        public static implicit operator Destination(int storeID)
        {
            return new Destination(storeID);
        }

        /// <summary>
        /// Whether the store is among those the destination names: the store itself, one of the
        /// group, or any store for the other kinds.
        /// </summary>
        public bool Contains(int storeID)
        {
            if (IsSingleDestination)
                return StoreID == storeID;
            return !IsStoreGroup || StoreList.Contains(storeID);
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

        public static bool operator ==(Destination left, Destination right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(Destination left, Destination right)
        {
            return !(left == right);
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
