using System;
using System.Globalization;

namespace Pririza.DorneTra.Licensing
{
    internal static class DateExtensions
    {
        // A date kept in the settings; one that cannot be read is the latest or the earliest date.
        internal static DateTime OfflineStringToDtP(this string value, bool possibleMax)
        {
            return Utility.ParseDate(value, possibleMax);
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
