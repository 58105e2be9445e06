/*
 * Worksheet header with its id, style, title, effective and from dates, and an unsigned 64-bit
 * database timestamp.
 */
using System;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet
    {
        public int ID { get; set; }
        public int Style { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string Title { get; set; }
        public DateTime FromDate { get; set; }
        public ulong DBTimeStamp { get; set; }
    }
}
