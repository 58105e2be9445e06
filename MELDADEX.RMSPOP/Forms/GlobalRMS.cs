namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// The legacy card forms' globals: whether the card was left by "save and new", and the
    /// session whose texts their messages show.
    /// </summary>
    public static class GlobalRMS
    {
        public static bool blnFormStatusNew;

        public static RmsDatabase DbRms { get; } = new RmsDatabase();

        public static void HandleError(string message)
        {
            System.Windows.Forms.MessageBox.Show(message, System.Windows.Forms.Application.ProductName,
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>
        /// Input the user has to correct.
        /// </summary>
        public static void HandleValidation(string message)
        {
            System.Windows.Forms.MessageBox.Show(message, System.Windows.Forms.Application.ProductName,
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
    }
}
