/*
 * None is 0, the type's default value, followed by GroupBySeparator 1 and GroupByLabel 2.
 */
namespace MELDADEX.APP.Forms
{
    public enum menuGroupType
    {
        None,
        GroupBySeparator,
        GroupByLabel,
    }
}
