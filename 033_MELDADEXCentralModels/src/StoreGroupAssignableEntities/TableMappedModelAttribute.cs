/*
 * Attribute that carries the name of an entity given to its constructor.
 */
using System;

namespace MELDADEX.Central.Models.StoreGroupAssignableEntities
{
    /// <summary>
    /// No AttributeUsage is declared, so the .NET defaults apply: any target, one use per target,
    /// inherited by derived classes.
    /// </summary>
    public class TableMappedModelAttribute : Attribute
    {
        public TableMappedModelAttribute(string entityName)
        {
            EntityName = entityName;
        }

        public string EntityName
        {
            // The private setter means the name is fixed once the constructor has run.
            get; private set;
        }
    }
}
