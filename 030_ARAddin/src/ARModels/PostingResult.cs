/*
 * Carries one ledger entry and one ledger entry detail together.
 */
using ARAddin.ARModels;

namespace ARAddin.ARModels
{
    public class PostingResult
    {
        public AR_LedgerEntryModel LedgerEntry { get; set; }

        public AR_LedgerEntryDetailModel LedgerEntryDetail { get; set; }
    }
}
