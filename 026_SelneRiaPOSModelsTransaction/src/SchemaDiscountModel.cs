/*
 * Holds sixteen decimal prices, in four base levels each with A, B and C variants, plus the
 * CurrentSchemaDicountLevel enumeration, with no key and no logic.
 */
using SelneRia.POS.Core.Shared.Enumerations;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class SchemaDiscountModel : BaseModel, ISchemaDiscount
    {
        public decimal Price1 { get; set; }
        public decimal Price1A { get; set; }
        public decimal Price1B { get; set; }
        public decimal Price1C { get; set; }
        public decimal Price2 { get; set; }
        public decimal Price2A { get; set; }
        public decimal Price2B { get; set; }
        public decimal Price2C { get; set; }
        public decimal Price3 { get; set; }
        public decimal Price3A { get; set; }
        public decimal Price3B { get; set; }
        public decimal Price3C { get; set; }
        public decimal Price4 { get; set; }
        public decimal Price4A { get; set; }
        public decimal Price4B { get; set; }
        public decimal Price4C { get; set; }
        /// <summary>
        /// This class never reads the level to pick a price; callers set and read the level and the
        /// prices separately.
        /// </summary>
        public SchemaDicountLevel CurrentSchemaDicountLevel { get; set; }
    }
}
