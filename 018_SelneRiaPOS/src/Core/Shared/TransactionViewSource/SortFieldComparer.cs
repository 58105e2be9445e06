/*
 * Orders two objects by walking the sort descriptions in turn: the first property whose values
 * differ decides the result. Values are read through TypeDescriptor, so descriptor-provided
 * properties count as well as plain ones. They are compared by a culture-aware
 * System.Collections.Comparer.
 */
namespace SelneRia.POS.Core.Shared.TransactionViewSource
{
    using global::System.Collections;
    using global::System.ComponentModel;
    using global::System.Globalization;

    /// <summary>
    /// Compares two items by the properties named in a collection view's sort descriptions, in
    /// order, each ascending or descending.
    /// </summary>
    public class SortFieldComparer : IComparer
    {
        readonly CultureInfo culture;

        public SortFieldComparer(SortDescriptionCollection sortFields, CultureInfo culture)
        {
            this.SortFields = sortFields;
            // A null culture falls back to the current culture when the comparer is constructed,
            // not each time Compare runs.
            this.culture = culture ?? CultureInfo.CurrentCulture;
        }

        protected SortDescriptionCollection SortFields { get; }

        public virtual int Compare(object o1, object o2)
        {
            // Comparer compares strings using the culture's rules and other values through
            // IComparable; a null value sorts before any value, and two nulls are equal.
            var comparer = new Comparer(this.culture);
            foreach (SortDescription field in this.SortFields)
            {
                int result = comparer.Compare(GetValue(o1, field.PropertyName), GetValue(o2, field.PropertyName));
                if (result != 0)
                {
                    // For example, comparing Price 5 with Price 9 gives -1; under Descending this
                    // returns 1, so 9 comes first. If every field ties, the method falls through
                    // and returns 0.
                    return field.Direction == ListSortDirection.Ascending ? result : -result;
                }
            }
            return 0;
        }

        static object GetValue(object item, string propertyName)
        {
            // A null item or a blank property name compares the item itself.
            if (item == null || string.IsNullOrEmpty(propertyName))
            {
                return item;
            }
            var property = TypeDescriptor.GetProperties(item)[propertyName];
            // A property name the item lacks reads as null, so that item sorts first.
            return property == null ? null : property.GetValue(item);
        }
    }
}
