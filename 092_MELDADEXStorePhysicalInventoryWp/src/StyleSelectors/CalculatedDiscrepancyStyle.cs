/*
 * Chooses a row style from the sign of a calculated discrepancy.
 */
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models.PhysicalInventory;
using System.Windows;
using System.Windows.Controls;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.StyleSelectors
{
    public class CalculatedDiscrepancyStyle : StyleSelector
    {
        public Style DefaultDiscrepancyStyle { get; set; }

        public Style PositiveDiscrepancyStyle { get; set; }

        public Style NegativeDiscrepancyStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is CalculateModel)
            {
                CalculateModel calculateModel = item as CalculateModel;

                // A positive Delta gives the positive style and a negative one the negative style.
                // A zero Delta, or an item that is not a CalculateModel, returns null.
                if (calculateModel.Delta > 0)
                    return PositiveDiscrepancyStyle;

                else if (calculateModel.Delta < 0)
                    return NegativeDiscrepancyStyle;
            }

            return null;
        }
    }
}
