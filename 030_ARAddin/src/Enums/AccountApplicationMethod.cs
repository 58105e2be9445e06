/*
 * How payments are applied: manually (0) or to the oldest (1).
 */
namespace ARAddin.Enums
{
    public enum AccountApplicationMethod
    {
        Manual = 0,
        ApplyToOldest = 1
    }
}
