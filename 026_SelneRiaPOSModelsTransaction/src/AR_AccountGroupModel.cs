/*
 * Holds one receivables account group record as plain settable properties, with no logic of its
 * own. It derives from BaseModel and implements IAR_AccountGroup, so other code can pass it by
 * that contract.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public  class AR_AccountGroupModel : BaseModel, IAR_AccountGroup
    {
        [Key]
        // Explicitly defined
        public int ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int CountryID { get; set; }
        public decimal CreditLimit { get; set; }
        public int CurrencyID { get; set; }
        public int FinChargeID { get; set; }
        public bool Inactive { get; set; }
        public int LocationID { get; set; }
        public int ManagerID { get; set; }
        public int NumberSeries { get; set; }
        public int PayTermsID { get; set; }
        public int RegionID { get; set; }
        public int StatementType { get; set; }
        public int ApplicationMethod { get; set; }
        public string ExtCode { get; set; }
        public string MLText { get; set; }
        /// <summary>
        /// CreditLimitCheck is an int here, while AR_AccountModel declares it as a byte, so copying
        /// a group value onto an account needs a narrowing cast.
        /// </summary>
        public int CreditLimitCheck
        {
            get;
            set;
        }
    }
}
