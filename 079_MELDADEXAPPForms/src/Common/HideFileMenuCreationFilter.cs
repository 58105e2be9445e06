using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace MELDADEX.APP.Forms.Common
{
    /// <summary>
    /// Removes the ribbon's application menu button and shifts the tab pager left into the space it
    /// used.
    /// </summary>
    public class HideFileMenuCreationFilter : IUIElementCreationFilter
    {
        #region IUIElementCreationFilter Members

        /// <summary>
        /// Called after the child elements of the specified parent have been created.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use the AfterCreateChildElements method to customize the element hierachy after the specified element's children have been created. </p>
        /// </remarks>
        /// <param name="parent">The element whose child elements were just created.</param>
        public void AfterCreateChildElements(Infragistics.Win.UIElement parent)
        {
            if (parent is RibbonTabAreaUIElement)
            {
                // this is the ribbon tab/caption area UI element
                UIElement buttonUIElement = null;
                // X position the pager is moved to once the button is gone.
                int left = 3;
                foreach (UIElement elem in parent.ChildElements)
                {
                    if (elem is ScenicApplicationMenuButtonUIElement)
                        buttonUIElement = elem;
                    else if (elem is RibbonPagerAreaUIElement)
                    {
                        // move across space for app menu button
                        System.Drawing.Rectangle rect = elem.Rect;
                        rect.X = left;
                        elem.Rect = rect;
                    }
                }
                // Removed after the loop, because removing inside foreach would change the
                // collection being enumerated.
                parent.ChildElements.Remove(buttonUIElement);
            }
        }

        /// <summary>
        /// Called before the child elements of the specified parent are created.
        /// </summary>
        /// <param name="parent">The element whose child elements will be created.</param>
        /// <returns>
        /// <p class="body">TRUE if the filter has created the child elements. If this method returns TRUE, the AfterCreateChildElements method won't be called.</p>
        /// </returns>
        /// <remarks>
        /// <p class="body">Use the BeforeCreateChildElements method to create the child elements or customize the element hierachy before the specified element's children have been created. </p>
        /// </remarks>
        public bool BeforeCreateChildElements(Infragistics.Win.UIElement parent)
        {
            // Returning false lets the default child elements be created, so
            // AfterCreateChildElements still runs.
            return false;
        }

        #endregion IUIElementCreationFilter Members
    }
}
