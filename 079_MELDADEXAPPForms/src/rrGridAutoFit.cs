using Infragistics.Win.UltraWinGrid;

namespace MELDADEX.APP.Forms
{
    public enum rrGridAutoFit
    {
        /// <summary>
        /// None is 0, All is 1 and Last is 2.
        /// </summary>
        None,
        All,
        Last,
        // The legacy list's setting (072 frmBaseList).
        Both,
    }
}
