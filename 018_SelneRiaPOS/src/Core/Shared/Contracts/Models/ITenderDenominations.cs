/*
 * Models one denomination of a tender, linked to it by TenderID, with a description and a decimal
 * value. ITender lists these in TenderDenominationsCollection.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITenderDenominations",
        "ITenderDenominations",
        "32aa9fc2-022b-4636-ac95-2ccb87b13c52",
        true,
        false,
        "Model")]
    public interface ITenderDenominations : ICacheableModel
    {
        int ID { get; set; }
        int TenderID { get; set; }
        string Description { get; set; }
        decimal Value { get; set; }
    }
}
