using System;
using System.Globalization;
using Pririza.DorneTra.Properties;

namespace Pririza.DorneTra.Licensing
{
    internal static class DateExtensions
    {
        // A date kept in the settings; one that cannot be read is the latest or the earliest date.
        internal static DateTime OfflineStringToDtP(this string value, bool possibleMax)
        {
            DateTime date;
            if (DateTime.TryParseExact(value, Resources.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return possibleMax ? DateTime.MaxValue : DateTime.MinValue;
        }

        // A date the licence service sends in UTC; none is the earliest date.
        internal static DateTime UtcStringToDateTime(this string value)
        {
            DateTime date;
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out date))
            {
                return date;
            }
            return DateTime.MinValue;
        }
    }
}
