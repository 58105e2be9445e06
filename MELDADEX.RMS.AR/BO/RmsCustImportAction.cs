// Stand-in for the legacy AR customer import's actions: what the post does with a customer
// (numbered as the import grid's action list: 0 nothing, 1 a new account, 2 the account chosen).
namespace MELDADEX.RMS.AR.BO
{
    public enum RmsCustImportAction
    {
        None,
        Create,
        Edit,
    }
}
