/*
 * A RadGridView that saves its column layout through GridViewLayoutUtility when its nearest
 * enclosing UserControl is collapsed. It loads that layout again on the control's other visibility
 * changes.
 */
using SelneRia.POS.Core.Shared.Utilities;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public class RadGridViewExtension : RadGridView
    {
        public RadGridViewExtension() 
        {
            this.Loaded += RadGridViewExtension_Loaded;
        }

        private void RadGridViewExtension_Loaded(object sender, RoutedEventArgs e)
        {
            // The nearest UserControl ancestor in the visual tree is looked up on each Loaded
            // event, once the visual tree exists.
            UserControl parentUC =UIHelper.FindVisualParent<UserControl>(this);
            parentUC.IsVisibleChanged+=ParentWindow_IsVisibleChanged;
        }

        void ParentWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UserControl uc =(UserControl) sender;
            // Only a Collapsed parent triggers a save. Any other IsVisible change, including
            // becoming Hidden, reloads the layout.
            if (uc.Visibility == Visibility.Collapsed)
            {

                SelneRia.POS.Core.Shared.Utilities.GridViewLayoutUtility.Save(this, null);
                return;
            }
            SelneRia.POS.Core.Shared.Utilities.GridViewLayoutUtility.Load(this, null);
        }
    }
}
