/*
 * Maps a date to a zodiac sign name by month and day cutoffs and loads the matching PNG from the
 * Images/Zodiac folder by relative URI.
 */
using System.Windows.Media.Imaging;
using System;

namespace CarBloke
{
    public class ZodiacImage
    {
        public static BitmapImage GetZodiacImage(DateTime date)
        {
            // The sign name becomes the file name; for example 5 March gives
            // ../Images/Zodiac/Pisces.png.
            return new BitmapImage(new System.Uri("../Images/Zodiac/" + ZodiacSign(date) + ".png", UriKind.Relative));
        }

        static string ZodiacSign(DateTime date)
        {	
            // Each month splits at one cutoff day: up to and including it gives the sign that
            // began in the previous month, after it the next sign. For example 20 January gives
            // Capricorn and 21 January gives Aquarius.
            switch (date.Month)
            {
                case 1:
                    if (date.Day <= 20)
                        return "Capricorn";
                    else
                        return "Aquarius";
                case 2:
                    if (date.Day <= 19)
                        return "Aquarius";
                    else
                        return "Pisces";
                case 3:
                    if (date.Day <= 20)
                        return "Pisces";
                    else
                        return "Aries";
                case 4:
                    if (date.Day <= 20)
                        return "Aries";
                    else
                        return "Taurus";
                case 5:
                    if (date.Day <= 21)
                        return "Taurus";
                    else
                        return "Gemini";
                case 6:
                    if (date.Day <= 22)
                        return "Gemini";
                    else
                        return "Cancer";
                case 7:
                    if (date.Day <= 22)
                        return "Cancer";
                    else
                        return "Leo";
                case 8:
                    if (date.Day <= 23)
                        return "Leo";
                    else
                        return "Virgo";
                case 9:
                    if (date.Day <= 23)
                        return "Virgo";
                    else
                        return "Libra";
                case 10:
                    if (date.Day <= 23)
                        return "Libra";
                    else
                        return "Scorpio";
                case 11:
                    if (date.Day <= 22)
                        return "Scorpio";
                    else
                        return "Sagittarius";
                case 12:
	                   // December's later days wrap around to Capricorn, the same sign as early
	                   // January.
	                   if (date.Day <= 21)
                        return "Sagittarius";
                    else
                        return "Capricorn";
            }
            // Never reached for a DateTime, since Month is always 1 to 12 and every month returns
            // above.
            return string.Empty;
        }
    }
}
