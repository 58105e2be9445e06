/*
 * Tells whether an operation key equals any of the listed operation keys.
 */
namespace CYVANO.MultiLicensingManager.Extensions
{
    public static class ToolbarButtonOperationExtensions
    {
        public static bool IsOneOfToolbarOpertions(this string operationKey, params string[] operations)
        {
            // Passing no operations gives false.
            if (operations.Length == 0)
            {
                return false;
            }

            foreach (var op in operations)
            {
                // This is plain string equality, so it is case-sensitive and two nulls match.
                if (op == operationKey)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
