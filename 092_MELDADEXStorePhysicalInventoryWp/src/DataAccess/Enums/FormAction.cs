/*
 * Option sets for forms and the import wizard: the form mode, the status of an imported data line,
 * the file delimiter, how inactive items are filtered, whether an import also adds new items,
 * whether counts add to or replace existing ones, column value types, and wizard page order. The
 * byte-backed enums pin explicit values, and the wizard pages are numbered in step order.
 */
namespace MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess.Enums
{
    public enum FormAction
    {
        New,
        Copy,
        Edit
    }

    public enum ImportFileDataEntryStatus : byte
    {
        CanUpdate = 0x00,

        HaveError = 0x01,

        CanAdd = 0x02
    }

    public enum ImportFileType : byte
    {
        TabDelimited = 0x00,

        CommaDelimited = 0x01
    }

    public enum InactiveItemFilterOption
    {
        None,

        ExcludeInactive,

        ExcludeInactiveWhereQuantityEqualsZero
    }

    public enum ItemsUpdateMethod : byte
    {
        UpdateMatchingItemsOnly = 0x00,

        UpdateMatchingItemsAndAddNewItems = 0x01
    }

    public enum QuantitiesUpdateMethod
    {
        AddExistingCounts,

        ReplaceExistingCount
    }

    public enum TableColumnType
    {
        Text,

        Code,

        Integer,

        Decimal,

        Option,

        Boolean,

        Date,

        Time,

        DateTime,

        Double
    }

    public enum WizardPage
    {
        WelcomeWizardPage = 0x00,

        ImportFileWizardPage = 0x01,

        ImportOptionWizardPage = 0x02,

        PreviewResultWizardPage = 0x03,
    }
}
