/*
 * Stores one application data entry as an ID, a number and two strings, with no logic; unlike most
 * sibling models, its ID carries no [Key] annotation.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class AppDataModel : BaseModel, IAppData
    {
        public int ID { get; set; }
        public int Number { get; set; }
        public string Text { get; set; }
        public string Data { get; set; }
    }
}
