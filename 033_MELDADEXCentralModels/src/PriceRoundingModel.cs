/*
 * Holds one price rounding rule: a PriceFrom and PriceTo pair, two switches that turn on the
 * multiple-of and ends-in rules, and the values for those rules, MultipleOf and EndsIn.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A price rounding rule.
    /// </summary>
    public class PriceRoundingModel : SynchronizableModel
    {
        public int ID { get; set; }
        public decimal MultipleOf { get; set; }
        public decimal PriceFrom { get; set; }
        public decimal PriceTo { get; set; }
        public bool UseEndsInRule { get; set; }
        public bool UseMultipleOfRule { get; set; }
        public decimal EndsIn { get; set; }
    }
}
