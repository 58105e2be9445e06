/*
 * Grid draw filter that claims the before-focus phase of every element and returns true there, so
 * no focus rectangle is drawn; InitGrid installs it on each grid.
 */
namespace MELDADEX.APP.Forms
{
    using Infragistics.Win;

    public class NoFocusRectDrawFilter : IUIElementDrawFilter
    {
        #region Public Methods

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            //Phase handled, so no focus rectangle is drawn.
            return true;
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            return DrawPhase.BeforeDrawFocus;
        }

        #endregion Public Methods
    }
}
