/*
 * Plain data holder for one audit row, exported as IAuditLog; the factory's insert casts it back
 * to this type.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.ComponentModel.Composition;

namespace SelneRia.POS.Extensions.AuditLog.Models
{
    [Export(typeof(IAuditLog))]
    public class AuditLogModel: BaseValidationModel, IAuditLog
    {
        public int UserID { get; set; }
        public int Operation { get; set; }
        /// <summary>
        /// Stays null when the controller's switch sets no record, such as passive events.
        /// </summary>
        public int? RecordID { get; set; }
        public string AdditionalInfo { get; set; }
        public DateTime DBDateTime { get; set; }
    }
}
