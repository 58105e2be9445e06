/*
 * Cacheable data row for one reason code: HQID, code text, description, ReasonCodeType and an
 * optional start and end date, keyed by ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class ReasonCodeModel : CacheableModelBase, IReasonCode
    {
        [Key]
        public int ID { get; set; }
        public int HQID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public ReasonCodeType Type { get; set; }
        /// <summary>
        /// Both dates are nullable, and nothing here checks that StartDate comes before EndDate.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
