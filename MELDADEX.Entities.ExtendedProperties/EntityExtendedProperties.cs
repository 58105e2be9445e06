using System.Collections.Generic;

namespace MELDADEX.Entities.ExtendedProperties
{
    /// <summary>
    /// The extended properties of an entity: the table that holds them (one row for each record
    /// of the entity, found by its key field), the properties' names, and the values of the record
    /// being edited.
    /// </summary>
    public class EntityExtendedProperties
    {
        public EntityExtendedProperties(string tableName, string keyField, params string[] properties)
        {
            TableName = tableName;
            KeyField = keyField;
            Properties = properties ?? new string[0];
            Values = new Dictionary<string, object>();
        }

        public string TableName { get; }

        public string KeyField { get; }

        public string[] Properties { get; }

        public Dictionary<string, object> Values { get; }

        /// <summary>
        /// Whether the values may be saved; an entity with rules of its own checks them here.
        /// </summary>
        public virtual bool Validate()
        {
            return true;
        }
    }
}
