/*
 * Identifies one catalog row by its table name and SyncGuid, and treats two entities as equal only
 * when both parts match.
 */
using System;

namespace MELDADEX.Communication.Core.Models
{
    /// <summary>
    /// One row of a global catalog table, named by table and SyncGuid.
    /// </summary>
    public class GlobalCatalogEntity : IEquatable<GlobalCatalogEntity>
    {
        public string TableName { get; set; }

        public Guid SyncGuid { get; set; }

        public bool IsEmpty()
        {
            // Empty when either part is missing: a blank or whitespace table name, or Guid.Empty.
            return string.IsNullOrWhiteSpace(TableName) || SyncGuid == Guid.Empty;
        }

        public bool Equals(GlobalCatalogEntity other)
        {
            return other != null && TableName == other.TableName && SyncGuid == other.SyncGuid;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GlobalCatalogEntity);
        }

        public override int GetHashCode()
        {
            // Hashes SyncGuid only, which stays consistent with Equals. Table names compare
            // case-sensitively, so "Item" and "item" are different entities.
            return SyncGuid.GetHashCode();
        }
    }
}
