using System;

namespace SelneRia.CustomExtension.Framework.Data
{
    /// <summary>
    /// Holds a model in deferred validation for the life of the object: edits made inside a using
    /// block are not recorded as changed, so their errors stay hidden.
    /// </summary>
    public class DeferValidation : IDisposable
    {
        private readonly ModelBase model;

        public DeferValidation(ModelBase model)
        {
            this.model = model;
            model.IsInDeferValidation = true;
        }

        public void Dispose()
        {
            model.IsInDeferValidation = false;
        }
    }
}
