/*
 * Holds a store configuration record keyed by ID, with ID and StoreID setters that raise change
 * notifications only when the value changes.
 */
namespace SelneRia.Loyalty.Common.Models
{
    using SelneRia.CustomExtension.Framework.Data;
    using SelneRia.CustomExtension.Framework.MVVM;
    using System;
    using System.ComponentModel.DataAnnotations;
    public class ConfigurationModel : ModelBase
    {

        #region Fields and Constants

        public const string IDProperty = "ID";

        public const string StoreIDProperty = "StoreID";
        #endregion

        #region Constructors


        // Public Properties

        [Key]
        public int ID
        {
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    OnPropertyChanged(IDProperty);
                }
            }
            get
            {
                return this.id;
            }
        }

        public int StoreID
        {
            set
            {
                if (this.storeID != value)
                {
                    this.storeID = value;
                    OnPropertyChanged(StoreIDProperty);
                }
            }
            get
            {
                return this.storeID;
            }
        }
        #endregion

        #region Properties
        #endregion

        #region Methods
        /// <summary>
        /// Only StoreID is copied, so the clone's ID stays at 0 rather than matching this instance.
        /// </summary>
        protected override IModel OnClone()
        {
            return new ConfigurationModel
            {
                StoreID = this.StoreID
            };
        }

        /// <summary>
        /// Copies StoreID alone and leaves this instance's ID as it was; a source of any other type
        /// throws, and a null source throws from GetType.
        /// </summary>
        protected override void OnCloneFrom(IModel source)
        {
            var model = source as ConfigurationModel;

            if (model == null)
            {
                throw new Exception(string.Format("Cannot clone from \"{0}\"", source.GetType().Name));
            }

            this.StoreID = model.StoreID;
        }
        #endregion

        #region Private Fields

        private int storeID;

        #endregion

        /// <summary>
        /// Backing field for ID; 0 until assigned, and neither clone method copies it.
        /// </summary>
        private int id;
    }
}
