/*
 * Item extension with two boolean extended properties, both listed in ExtendedProperties with
 * labels from AppResource, so both are read from XmlData into the model by ParseXmlData. Their
 * setters follow the pattern in the note: return on an equal value, raise NotifyPropertyChanged,
 * then call OnExtendedPropertyChanged to rebuild the XML. ItemId is a plain property and is not
 * part of the XML.
 */
using System.Collections.Generic;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Models.ExtendedProperties
{
    #region **note on extended properties**
    /*You can add new extended properties by using the ff:
        1. Add new Property in the ItemModelExt class
            add the following code on the setter method
                if (this.PropertyName == value) return;
                this.PropertyName = value;
                this.NotifyPropertyChanged("PropertyName");
                this.OnExtendedPropertyChanged("PropertyName");
        
        2. Add new PropData in the abovementioned class
                new PropData() { DisplayName = "Whole Number", PropertyName = "WholeNumber", PropertyType = typeof(bool), Value = false }

        
    */
    #endregion

    public class ItemModelExt : ExtendedModelBase
    {
        #region Private Fields
        private bool wholeNumber;
        private bool doNotAllowEditUnitOfMeasure;
        #endregion

        #region Overrides of ExtendedModelBase

        /// <summary>
        /// Built per instance; the false initial values are non-null, so a fresh model's GetXmlData
        /// writes both properties.
        /// </summary>
        public override List<PropData> ExtendedProperties { get; } = new List<PropData>()
                                                                     {
                                                                         new PropData() {DisplayName = AppResource.LBL_WHOLENUMBER, PropertyName = "WholeNumber", PropertyType = typeof (bool), Value = false},
                                                                         new PropData() {DisplayName = AppResource.LBL_DO_NOT_ALLOW_EDIT_UNIT_OF_MEASURE, PropertyName = "DoNotAllowEditUnitOfMeasure", PropertyType = typeof (bool), Value = false }
                                                                     };
        #endregion

        #region Overridable properties
        public int ItemId { get; set; }
        public bool WholeNumber
        {
            get { return wholeNumber; }
            set
            {
                // An equal value returns early, so no notification or XML rebuild happens.
                if (wholeNumber == value) return;
                wholeNumber = value;
                this.NotifyPropertyChanged("WholeNumber");
                // Called after NotifyPropertyChanged; while ParseXmlData is assigning this
                // property the base class skips the rebuild.
                this.OnExtendedPropertyChanged("WholeNumber");
            }
        }

        /// <summary>
        /// this Property is used in ItemInventory and POS
        /// </summary>
        public bool DoNotAllowEditUnitOfMeasure
        {
            get { return doNotAllowEditUnitOfMeasure; }
            set
            {
                if (doNotAllowEditUnitOfMeasure == value) return;
                doNotAllowEditUnitOfMeasure = value;
                this.NotifyPropertyChanged("DoNotAllowEditUnitOfMeasure");
                this.OnExtendedPropertyChanged("DoNotAllowEditUnitOfMeasure");
            }
        }
        #endregion
    }
}
