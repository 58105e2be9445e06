/*
 * Derives the add-in's ledger entry detail type from the store model, adding no members.
 */
namespace ARAddin.ARModels
{
    using MELDADEX.AR.AddIn;
    using MELDADEX.Store.Core.EntityFramework.Models;

    public class AR_LedgerEntryDetailModel : MELDADEX.Store.Core.EntityFramework.Models.ARLedgerEntryDetailModel
    {

        public AR_LedgerEntryDetailModel() : base()
        {
        }
    }    
}
