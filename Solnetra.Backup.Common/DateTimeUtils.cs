using System;
using System.Globalization;

namespace Solnetra.Backup.Common
{
    /// <summary>
    /// Implements methods for date and time manipulation.
    /// </summary>
    public static class DateTimeUtils
    {
        /// <summary>
        /// Tries to parse a string to date.
        /// </summary>
        public static bool FromCommunicationString(string str, out DateTime date)
        {
            // The pattern must match GetCommunicationString exactly, and the invariant culture
            // keeps ':' and '-' fixed. A string with milliseconds, a 'T' separator or a missing
            // part fails and date becomes DateTime.MinValue.
            return DateTime.TryParseExact(str, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out date);
        }
    }
}
