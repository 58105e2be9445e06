using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Tool.ConsistencyChecker.Common.Models
{
    /// <summary>
    /// A store's numbered rows of a table within a time span; in the answer, the numbers that
    /// bound each unbroken run central holds (a gap lies between two runs).
    /// </summary>
    public class NumberCheckerModel
    {
        public string TableName { get; set; }

        public int StoreId { get; set; }

        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        public List<int> IdCollection { get; set; } = new List<int>();
    }
}
