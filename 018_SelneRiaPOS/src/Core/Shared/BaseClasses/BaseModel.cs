using System;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public abstract class BaseModel : NotifyPropertyChangedBase, IModelExt
    {
        /// <summary>
        /// Every instance starts as New with a freshly generated SyncGuid. Code that restores a
        /// stored model has to overwrite both.
        /// </summary>
        protected BaseModel()
        {
            SyncGuid = SyncGuidHelper.GenerateSyncGuid();
            ModelState = ModelState.New;
        }

        #region IModel Implementation

        /// <summary>
        ///    State of the Model. To change default behaviour of Model while persisting.
        /// </summary>
        public virtual ModelState ModelState { get; set; }

        /// <summary>
        /// Use to sync model across cloud.
        /// </summary>
        public virtual Guid SyncGuid { get; set; }

        #endregion
    }
}
