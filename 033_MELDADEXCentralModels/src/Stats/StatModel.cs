/*
 * Holds one labelled statistic value with an hour stamp.
 */
using System;

namespace MELDADEX.Central.Models.Stats
{
    public class StatModel: SynchronizableModel
    {
        public DateTime Hour { get; set; }
        public string Label { get; set; }
        public decimal Value { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public string ValueCurrency
        {
            get
            {
                // Uses the current culture's currency format, so 1234.5 in en-US shows as
                // $1,234.50.
                return Value.ToString("C");
            }
        }
    }
}
