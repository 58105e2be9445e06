/*
 * Cacheable reason code with ID and HQID, code text, description, a ReasonCodeType, and optional
 * start and end dates.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System;
    using System.ComponentModel;
    using BaseClasses;
    using Enumerations;
    using MetaData;

    [InterfaceMetadata("IReasonCode", "IReasonCode", "3fe0385a-88ff-42f8-bd57-fecabaa443f4",
        true, false, "Model")]
    public interface IReasonCode : ICacheableModel
    {
        int ID { get; set; }
        int HQID { get; set; }
        string Code { get; set; }
        string Description { get; set; }
        ReasonCodeType Type { get; set; }
        /// <summary>
        /// Both dates are nullable, so either bound may be absent.
        /// </summary>
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
    }
}
