/*
 * Status codes 1 to 7 for a worksheet's lifecycle, from not yet approved through in process to the
 * completed states and acknowledged and filed. Each is a get-only property returning a constant.
 * Fixed comment texts are also provided for the in-process, successful and error outcomes.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public static class WorksheetStatus
    {
        public static int NotYetApproved
        {
            get { return 1; }
        }

        public static int ApprovedForProcessing
        {
            get { return 2; }
        }

        public static int InProcess
        {
            get { return 3; }
        }

        public static int CompletedSuccessfully
        {
            get { return 4; }
        }

        public static int CompletedWithErrors
        {
            get { return 5; }
        }

        public static int CompletedWithWarnings
        {
            get { return 6; }
        }

        public static int AckAndFiled
        {
            get { return 7; }
        }
        /// <summary>
        /// No comment text is defined for warnings, not-yet-approved, approved or acknowledged
        /// states.
        /// </summary>
        public static string InProcessComment
        {
            get { return "Worksheet is processing."; }
        }

        public static string CompletedSuccessfullyComment
        {
            get { return "Worksheet was processed successfully."; }
        }

        public static string CompletedWithErrorsComment
        {
            get { return "Worksheet was processed with errors."; }
        }
    }
}
