/*
 * Gives models a string-keyed bag of extra properties that is created only when a value is first
 * set, so reads on a model that was never written to get an empty result rather than an exception.
 * The generic form also carries a typed extended model limited to IExtModel.
 */
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public abstract class BaseExtendableModel<T>: BaseExtendableModel, IExtendableModel<T> where T : IExtModel
    {
        public T ExtModel { get; set; }
    }

    public abstract class BaseExtendableModel : BaseModel, IExtendableModel
    {
        #region Properties
        public Dictionary<string, string> ExtendedPropertyCollection { get; set; }

        public bool HasExtendedProperty
        {
            // False both when the dictionary was never created and when it exists but holds no
            // entries.
            get { return ExtendedPropertyCollection != null && ExtendedPropertyCollection.Count > 0; }
        }
        #endregion
        /// <summary>
        /// Get A Extended Property From Dictionary
        /// </summary>
        /// <param name="property">Property Name</param>
        /// <returns>Property Value</returns>
        public string GetExtendedProperty(string property)
        {
            // A missing key, or no dictionary at all, gives string.Empty, so callers cannot tell
            // an absent property from one set to an empty string.
            if (ExtendedPropertyCollection == null || !ExtendedPropertyCollection.ContainsKey(property)) 
                return string.Empty;

            return ExtendedPropertyCollection[property];
        }

        /// <summary>
        /// Set Or Modify A Extended Property 
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        public void SetExtendedProperty(string property, string value)
        {
            if(ExtendedPropertyCollection == null)
                ExtendedPropertyCollection = new Dictionary<string, string>();

            // Setting the same name twice keeps a single entry holding the last value.
            if (!ExtendedPropertyCollection.ContainsKey(property))
                ExtendedPropertyCollection.Add(property,value);
            else
                ExtendedPropertyCollection[property] = value;
        }
    }
}
