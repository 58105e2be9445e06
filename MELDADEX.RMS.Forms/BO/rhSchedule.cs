// Stand-in for the legacy RMS schedule texts: the increments a schedule steps by (entries
// separated by ';', numbered from 0 as ScheduleIncrement).
namespace MELDADEX.RMS.BO
{
    public static class rhSchedule
    {
        public static class Option
        {
            public static class Text
            {
                public static string Increment(bool withAll) => (withAll ? "All;" : "") + "15 minutes;30 minutes;1 hour";
            }
        }
    }
}
