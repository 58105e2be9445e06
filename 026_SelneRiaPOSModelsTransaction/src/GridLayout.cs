/*
 * Keeps the visibility and read-only flags of grid columns in one dictionary keyed by property
 * name, so each flag property is just a pair of Get and Set calls. Set stores a value and raises a
 * change only when the value is new or differs from the stored one. Get treats a missing key as
 * false. The constructor runs ResetLayout, so every key exists from the start, and NotifyAll
 * refreshes every binding at once.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Which columns of the sale grid show. ResetLayout gives the layout of a sale; the
    /// transaction then switches the order quantity columns for orders.
    /// </summary>
    public class GridLayout : BaseModel, IGridLayout
    {
        /// <summary>
        /// Keys come from CallerMemberName, so each property's getter and setter share one entry,
        /// and renaming a property renames its key.
        /// </summary>
        private readonly Dictionary<string, bool> _values = new Dictionary<string, bool>();

        public GridLayout()
        {
            // Every key is new at this point, so each flag stores its value and raises one change.
            ResetLayout();
        }

        public bool IsVisibleItemLookupCode { get { return Get(); } set { Set(value); } }
        public bool IsVisibleDescription { get { return Get(); } set { Set(value); } }
        public bool IsVisibleEffectivePrice { get { return Get(); } set { Set(value); } }
        public bool IsVisibleQuantityRTD { get { return Get(); } set { Set(value); } }
        public bool IsVisibleQuantityOnBackOrder { get { return Get(); } set { Set(value); } }
        public bool IsVisibleQuantityOnOrder { get { return Get(); } set { Set(value); } }
        public bool IsVisibleExtendedPrice { get { return Get(); } set { Set(value); } }
        public bool IsVisibleQuantity { get { return Get(); } set { Set(value); } }
        public bool IsVisibleTaxAmount { get { return Get(); } set { Set(value); } }
        public bool IsVisibleKey { get { return Get(); } set { Set(value); } }
        public bool IsVisiblePriceSource { get { return Get(); } set { Set(value); } }
        public bool IsReadOnlyQuantity { get { return Get(); } set { Set(value); } }

        public void ResetLayout()
        {
            IsVisibleItemLookupCode = true;
            IsVisibleDescription = true;
            IsVisibleEffectivePrice = true;
            IsVisibleQuantity = true;
            IsVisibleExtendedPrice = true;
            IsVisibleTaxAmount = true;
            IsVisibleKey = true;
            IsVisiblePriceSource = true;
            IsVisibleQuantityRTD = false;
            IsVisibleQuantityOnBackOrder = false;
            IsVisibleQuantityOnOrder = false;
            IsReadOnlyQuantity = false;
        }

        public void NotifyAll()
        {
            NotifyPropertyChanged(string.Empty);
        }

        private bool Get([CallerMemberName] string propertyName = null)
        {
            // A key that was never set returns false, the same as a stored false.
            return _values.TryGetValue(propertyName, out bool value) && value;
        }

        private void Set(bool value, [CallerMemberName] string propertyName = null)
        {
            // Example: after ResetLayout, setting IsVisibleQuantityOnOrder to false again raises
            // nothing, while setting it to true stores true and raises a change named
            // IsVisibleQuantityOnOrder.
            if (!_values.TryGetValue(propertyName, out bool old) || old != value)
            {
                _values[propertyName] = value;
                NotifyPropertyChanged(propertyName);
            }
        }
    }
}
