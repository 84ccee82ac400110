/*
 * Converts a DateTimeOffset to the system time zone whose Id matches timeZoneId ignoring case;
 * with no match, ConvertTime receives null and throws ArgumentNullException.
 */
using System;
using System.Linq;

namespace CytaLor
{
    public static class DateTimeOffsetExtensions
    {
        public static DateTimeOffset ToLocalDateTime(this DateTimeOffset dateTimeOffset, string timeZoneId)
        {
            TimeZoneInfo cstZone = TimeZoneInfo.GetSystemTimeZones()
                .Where(t => t.Id.Equals(timeZoneId, StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            return TimeZoneInfo.ConvertTime(dateTimeOffset, cstZone);
        }

    }
}
