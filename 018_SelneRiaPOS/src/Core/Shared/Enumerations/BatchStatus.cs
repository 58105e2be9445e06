/*
 * Batch states stored as numbers. In 0 to 7 the names follow bits: 1 closed, 2 opening amount
 * entered, 4 closing amount entered, so 6 is open with both amounts and 7 is closed with both. The
 * type is not marked Flags.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum BatchStatus
    {
        BatchIsOpen = 0,
        BatchIsClosed_WithoutOpeningAmountEnter = 1,
        BatchIsOpen_WithOpeningAmountEnter = 2,
        BatchIsClosed_WithOpeningAmountEnter = 3,
        BatchIsOpen_WithClosingAmountEnter = 4,
        BatchIsClosed_WithClosingAmountEnter = 5,
        BatchIsOpen_WithOpeningAndClosingAmountEnter = 6,
        BatchIsClosed_WithOpeningAndClosingAmountEnter = 7,
        
        BatchIsBlindClose = 8,
        BatchIsClosed = 9,
        BatchIsOpening_AmountsEntered_BlindClosed = 10,
        BatchIsClosed_OpeningAmountsEntered_BlindClosed = 11,
        BatchIsClosed_AmountsEntered_BlindClosed = 12,
        BatchIsClosed_ClosingAmountsEntered_BlindClosed = 13,
        BatchIsOpening_AmountsEntered_ClosingAmountsEntered_BlindClosed = 14,
        BatchIsClosed_Closed_From_Manager = 15,
        BatchIsClosed_OpeningAmountsEntered_ClosingAmountsEntered_BlindClosed = 16,
        /// <summary>
        /// Exported states 17 to 31 are odd only: 16 plus 1 for closed, 2 for opening amounts, 4
        /// for closing amounts and 8 for blind closed, e.g. 27 = 16 + 1 + 2 + 8.
        /// </summary>
        BatchIsClosed_Exported = 17,
        BatchIsClosed_OpeningAmountsEntered_Exported = 19,
        BatchIsClosed_ClosingAmountsEntered_Exported = 21,
        BatchIsClosed_OpeningAndClosingAmountsEntered_Exported = 23,
        BatchIsClosed_BlindClosed_Exported = 25,
        BatchIsClosed_BlindClosed_OpeningAmountsEntered_Exported = 27,
        BatchIsClosed_BlindClosed_ClosingAmountsEntered_Exported = 29,
        BatchIsClosed_BlindClosed_OpeningAndClosingAmountsEntered_Exported = 31,
        /// <summary>
        /// Open continues from 31 as 32, running on to ZReport at 49.
        /// </summary>
        Open,
        OpenNoAuthToPark,
        SuspensionPending,
        BatchTransferPending,
        ExpiredSubOptimal,
        CloseWithoutZReport,
        CloseOut,
        CloseOutReOpen,
        CloseOutReOpenCloseOut,
        Closing,
        ClosingAM,
        OpenAM,
        OpenUnclosed,
        ReClose,
        ReOpen,
        UnopenedClosed,
        UnopenedUnclosed,
        ZReport,
        /// <summary>
        /// Aliases: Active and Opened are 0, BlindClose is 8, Close and Closed are 9.
        /// </summary>
        Active = BatchIsOpen,
        BlindClose = BatchIsBlindClose,
        Close = BatchIsClosed,
        Closed = BatchIsClosed,
        Opened = BatchIsOpen
    }

}
