/*
 * Walks up from a control to the Grid named RootContainer, then down to its Grid named
 * TransactionViewPanel. It returns that panel's first child as a UserControl, or null when no root
 * is found or the child is not one.
 */
namespace SelneRia.POS.Core.Shared.Helpers
{
    using global::System.Windows.Controls;
    using global::System.Windows;

    public class ControlHelper
    {
        public static UserControl GetTransactionViewControl(UserControl me)
        {
            Grid parentPanel = VisualTreeHelperEx.FindAncestor<Grid>(me, "RootContainer");

            if (parentPanel != null)
            {
                return (VisualTreeHelperEx.FindChild<Grid>(parentPanel, "TransactionViewPanel").Children[0] as UserControl);
            }

            return null;
        }

    }
}
