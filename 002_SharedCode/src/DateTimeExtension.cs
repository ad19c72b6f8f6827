/*
 * Provides date helpers that keep the original date and Kind while replacing the time or moving
 * back to the start of the week.
 */
using System;

namespace SharedCode
{
    public static class DateTimeExtension
    {
        public static DateTime ChangeTime(this DateTime dateTime, int hours, int minutes, int seconds, int milliseconds)
        {
            return new DateTime(
                dateTime.Year,
                dateTime.Month,
                dateTime.Day,
                hours,
                minutes,
                seconds,
                milliseconds,
                dateTime.Kind
            );
        }

        public static DateTime StartOfWeek(this DateTime dateTime, DayOfWeek startOfWeek)
        {
            // Gives the days since the week start, kept in 0..6. For example, Wednesday with a
            // Monday start gives (7+3-1)%7 = 2, so two days are subtracted and the time is cut to
            // midnight.
            int diff = (7 + dateTime.DayOfWeek - startOfWeek) % 7;
            return dateTime.AddDays(-1 * diff).Date;
        }
    }
}
