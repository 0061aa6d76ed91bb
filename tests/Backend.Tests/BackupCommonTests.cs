/*
 * Checks that converting a date to a communication string and back, and formatting it for file
 * names, give the same result under two non-invariant cultures, then restores the previous
 * culture.
 */
using System;
using System.Globalization;
using Solnetra.Backup.Common;
using Xunit;

namespace Backend.Tests
{
    public class BackupCommonTests
    {
        [Fact]
        public void DateStrings_KeepTheirFormatInAnyCulture()
        {
            var previous = CultureInfo.CurrentCulture;
            var date = new DateTime(2024, 3, 5, 14, 7, 9);
            try
            {
                // Finnish uses its own date and time separators and Thai defaults to a Buddhist
                // calendar, so any culture-dependent formatting would change the text or the year.
                foreach (var culture in new[] { "fi-FI", "th-TH" })
                {
                    CultureInfo.CurrentCulture = new CultureInfo(culture);
                    Assert.True(DateTimeUtils.FromCommunicationString(date.GetCommunicationString(), out var parsed));
                    Assert.Equal(date, parsed);
                    Assert.Equal("2024-03-05_14-07-09", date.ToFileSystemString());
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }
    }
}
