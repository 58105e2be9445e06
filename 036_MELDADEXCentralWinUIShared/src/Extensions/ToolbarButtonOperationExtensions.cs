/*
 * Checks whether a string key matches any of the given operation strings and returns false when
 * none are passed.
 */
namespace MELDADEX.Central.WinUI.Shared.Extensions
{
    public static class ToolbarButtonOperationExtensions
    {
        public static bool IsOneOfToolbarOpertions(this string operationKey, params string[] operations)
        {
            if (operations.Length == 0)
            {
                return false;
            }
            foreach (string operation in operations)
            {
                // String == compares values, so the check is case-sensitive and a null key matches
                // only a null entry.
                if (operation == operationKey)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
