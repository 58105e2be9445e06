/*
 * Sets the model's IsInDeferValidation flag when constructed and clears it on Dispose, so a using
 * block scopes deferred validation.
 */
using System;

namespace SelneRia.POS.Core.Shared.Helpers.DeferRefresh
{
    public class DeferObject : IDisposable
    {
        readonly IDeferRefresh model;

        public DeferObject(IDeferRefresh model)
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
