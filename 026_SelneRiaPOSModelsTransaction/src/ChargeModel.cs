/*
 * Holds one charge record as plain settable properties: codes and descriptions, a tax group,
 * priority and assignment numbers, an inactive flag, an optional HQId and an attached item tax.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class ChargeModel : BaseModel, ICharge
    {
        #region Properties

        /// <summary>
        /// ID is marked as the data-annotation key; LastUpdated and DBTimeStamp are separate values
        /// that nothing here keeps in step.
        /// </summary>
        [Key]
        public int ID { get; set; }
        public ulong DBTimeStamp { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Code { get; set; }
        public string ExtCode { get; set; }
        public string Description { get; set; }
        public string ExtendedDescription { get; set; }
        public int TaxGroupID { get; set; }
        public int Priority { get; set; }
        public int Assignment { get; set; }
        public bool Inactive { get; set; }
        public int? HQId { get; set; }
        public IItemTax ItemTax { get; set; }

        #endregion Properties
    }
}
