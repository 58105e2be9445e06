/*
 * Data row for one statistic: a name and label, a decimal value and the hour it belongs to, keyed
 * by ID, with no logic.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class StatModel : BaseModel, IStat
    {
        public DateTime Hour { get; set; }
        public string Label { get; set; }
        public decimal Value { get; set; }
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
