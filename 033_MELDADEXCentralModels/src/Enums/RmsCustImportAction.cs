/*
 * Customer import action: None is 0, Create 1 and Link 2.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum RmsCustImportAction
    {
        None,
        Create,
        Link,
    }
}
