namespace MELDADEX.Central.Manager.WinUI.Helper
{
    /// <summary>
    /// The span between two dates as CommonHelper.DateDiff gives it: whole years, months and days,
    /// the total days, and the age as years.months (2 years 11 months give 2.11).
    /// </summary>
    public class DateDetail
    {
        public int TotalDays { get; set; }
        public int Years { get; set; }
        public int Months { get; set; }
        public int Days { get; set; }
        public decimal Age { get; set; }
    }
}
