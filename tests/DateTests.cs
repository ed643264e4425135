/*
 * Tests how DateDifference splits a span into years, months and days, and the day on which
 * GetZodiacImage moves to the next sign.
 */
using System;
using Xunit;

namespace CarBloke.Tests
{
    public class DateTests
    {
        [Theory]
        [InlineData("2012-01-15", "2013-03-30", 1, 2, 15)]
        [InlineData("2013-03-30", "2012-01-15", 1, 2, 15)]
        [InlineData("2026-12-20", "2027-01-02", 0, 0, 13)]
        [InlineData("2012-02-25", "2012-03-05", 0, 0, 9)]
        [InlineData("2013-02-25", "2013-03-05", 0, 0, 8)]
        public void DateDifferenceCountsYearsMonthsAndLeftoverDays(string first, string second, int years, int months, int days)
        {
            // Counting the hours would cost a day, so DateDifference drops them. For 20 Dec to 2
            // Jan, one month would reach 20 Jan, which is past 2 Jan, so the result is 0 months
            // and 13 days. For 25 Feb to 5 Mar, the result is 9 days in leap year 2012 and 8 days
            // in 2013.
            var difference = new DateDifference(DateTime.Parse(first).AddHours(22), DateTime.Parse(second).AddHours(1));

            Assert.Equal(years, difference.Years);
            Assert.Equal(months, difference.Months);
            Assert.Equal(days, difference.Days);
        }

        [Theory]
        [InlineData(1, 20, "Capricorn")]
        [InlineData(1, 21, "Aquarius")]
        [InlineData(2, 19, "Aquarius")]
        [InlineData(2, 20, "Pisces")]
        [InlineData(12, 21, "Sagittarius")]
        [InlineData(12, 22, "Capricorn")]
        public void ZodiacImageChangesAfterTheBoundaryDay(int month, int day, string sign)
        {
            var image = ZodiacImage.GetZodiacImage(new DateTime(2012, month, day));

            Assert.Equal("../Images/Zodiac/" + sign + ".png", image.UriSource.OriginalString);
        }
    }
}
