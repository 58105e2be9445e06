/*
 * Draw filter that asks for the before-image phase only for checkbox elements, sets their
 * themed-element alpha to transparent there, and returns true; other elements request no phase and
 * draw as usual.
 */
namespace MELDADEX.APP.Forms
{
    using Infragistics.Win;

    public class NoThemedCheckBoxDrawFilter : IUIElementDrawFilter
    {
        #region Public Methods

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            drawParams.AppearanceData.ThemedElementAlpha = Alpha.Transparent;

            // Phase handled
            return true;
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            //Only need this when we having to draw a checkbox
            if (drawParams.Element is CheckBoxUIElement)
            {
                return DrawPhase.BeforeDrawImage;
            }

            return DrawPhase.None;
        }

        #endregion Public Methods
    }
}
