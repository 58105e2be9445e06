/*
 * Sales rep extension with one extended property, Inactive, whose PropData name comes from a
 * constant. Its setter only assigns the field, so it raises no notification and does not rebuild
 * the XML; ParseXmlData still sets it through reflection.
 */
using System.Collections.Generic;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Models.ExtendedProperties
{
    #region **note on extended properties**
    /*You can add new extended properties by using the ff:
        1. Add new Property in the SalesRepModelExt class
        
        2. Add new PropData in the abovementioned class
                new PropData() { DisplayName = "Inactive", PropertyName = "Inactive", PropertyType = typeof(bool), Value = false }

        
    */
    #endregion

    public class SalesRepModelExt : ExtendedModelBase
    {
        #region Private Fields
        /// <summary>
        /// The PropData entry uses this name, and it must equal the Inactive property's name for
        /// reflection to find it.
        /// </summary>
        private const string inactive_propertyName = "Inactive";
        private bool inactive;
        #endregion

        #region Overrides of ExtendedModelBase
        public override List<PropData> ExtendedProperties { get; } = new List<PropData>()
                                                                     {
                                                                         new PropData() {DisplayName = AppResource.LBL_SALESREPR_INACTIVE, PropertyName = inactive_propertyName, PropertyType = typeof (bool), Value = false}
                                                                     };
        #endregion

        #region Overridable properties
        public int SalesRepId { get; set; }

        public bool Inactive
        {
            get { return inactive; }
            set { inactive = value; }
        }
        #endregion
    }
}
