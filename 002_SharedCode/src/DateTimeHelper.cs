/*
 * Calendar helpers that number weeks by a culture's rules and step back over weekends to the
 * previous weekday. Public holidays are not considered.
 */
using System;
using System.Globalization;

namespace SharedCode
{
    public static class DateTimeHelper
    {
        public static int GetWeekOfYear(DateTime date, string name = "de-DE")
        {
            // The week rule and the first day of the week both come from the culture, so another
            // culture name can give the same date a different week number.
            CultureInfo culture = new CultureInfo(name);
            var cal = culture.Calendar;
            return cal.GetWeekOfYear(date, culture.DateTimeFormat.CalendarWeekRule, culture.DateTimeFormat.FirstDayOfWeek);
        }

        public static DateTime GetPreviousWorkday()
        {
            return GetPreviousWorkday(DateTime.Now);
        }

        public static DateTime GetPreviousWorkday(DateTime date)
        {
            // Always moves back at least one day and keeps the time of day: Monday, Saturday and
            // Sunday all give Friday.
            do
            {
                date = date.AddDays(-1);
            } while (IsWeekend(date));

            return date;
        }

        public static bool IsWeekend(DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
        }
    }
}
