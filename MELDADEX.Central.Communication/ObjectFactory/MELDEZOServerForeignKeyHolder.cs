using System;
using System.Globalization;
using MELDADEX.Communication.Core.Helpers;

namespace MELDADEX.Central.Communication.ObjectFactory
{
    /// <summary>
    /// The foreign keys of models sent together: a model's reference to another one
    /// ({Table}ID, the table the other model's type names, less "Model") carries the other one's
    /// key, its SyncGuid, or, for an item, which the stores know by its lookup code, its
    /// ItemLookupCode.
    /// </summary>
    public class MELDEZOServerForeignKeyHolder : ForeignKeyHolder
    {
        public void SetForeignKey(object model, object foreignModel)
        {
            if (model == null || foreignModel == null)
                return;
            var table = foreignModel.GetType().Name;
            table = table.EndsWith("Model", StringComparison.Ordinal) ? table.Substring(0, table.Length - 5) : table;
            var reference = model.GetType().GetProperty(table + "ID")?.GetValue(model);
            var key = (foreignModel.GetType().GetProperty("SyncGuid") ?? foreignModel.GetType().GetProperty("ItemLookupCode"))?.GetValue(foreignModel);
            if (reference != null && key != null)
                SetForeignKey(table, "ID", Convert.ToString(reference, CultureInfo.InvariantCulture), key);
        }
    }
}
