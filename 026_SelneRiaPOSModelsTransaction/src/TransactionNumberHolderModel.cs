/*
 * Stores a register's next transaction number for one holder type, with a LastUpdated time and ID
 * as key. Nothing here increments NextNumber, so callers update it themselves.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class TransactionNumberHolderModel : BaseModel, ITransactionNumberHolder
    {
        #region Properties

        [Key]
        public int ID { get; set; }        
        public int NextNumber { get; set; }        
        public int RegisterID { get; set; }
        public TransactionHolderType TransactionType { get; set; }        
        public DateTime LastUpdated { get; set; }

        #endregion
    }
}
