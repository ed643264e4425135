using System;

namespace CarBloke
{
    /// <summary>
    /// The calendar difference between two dates in whole years, months and leftover days. The
    /// order of the dates does not matter, and the time of day is left out. For example, 15 Jan
    /// 2012 and 30 Mar 2013 give 1 year, 2 months and 15 days.
    /// </summary>
    public class DateDifference
    {
        public DateDifference(DateTime first, DateTime second)
        {
            DateTime from = (first < second ? first : second).Date;
            DateTime to = (first < second ? second : first).Date;

            // Whole months are counted as far as adding them does not pass the later date; the
            // days left over are counted from there.
            int months = (to.Year - from.Year) * 12 + to.Month - from.Month;
            if (from.AddMonths(months) > to)
            {
                months--;
            }

            Years = months / 12;
            Months = months % 12;
            Days = (to - from.AddMonths(months)).Days;
        }

        public int Years { get; private set; }

        public int Months { get; private set; }

        public int Days { get; private set; }
    }
}
