namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    /// <summary>
    /// The matrix and dimension that the next mask edit is for: a mask button's click handler
    /// sets them, the button reads them into the mask editor's code and then resets both to 0.
    /// </summary>
    public static class MaskEditorConfiguration
    {
        public static int Matrix { get; set; }

        public static int Dimension { get; set; }
    }
}
