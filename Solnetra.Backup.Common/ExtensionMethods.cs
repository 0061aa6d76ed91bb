using System;
using System.Collections.Generic;
using System.Globalization;
using Solnetra.Logging;
using Solnetra.Logging.log4net;
using log4net.Config;

namespace Solnetra.Backup.Common
{
    /// <summary>
    /// Provides methods that extended other types.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Sets log options manually.
        /// </summary>
        public static Log4NetLoggerOptions ConfigureByHand(this Log4NetLoggerOptions options, Func<log4net.Appender.IAppender> logAction)
        {
            // The appender is built on each call, so the delegate should return a new instance
            // each time.
            log4net.Appender.IAppender appender = logAction.Invoke();
            // This attaches the appender to the logger's repository, so calling it twice adds two
            // appenders and duplicates every line.
            BasicConfigurator.Configure(options.Log.Logger.Repository, appender);
            return options;
        }

        ///<summary>
        ///Returns the requested base64 endcoded string of this plain text input string.
        ///</summary>
        ///<param name="plainText">The input.</param>
        ///<returns>The encoded result.</returns>
        public static string Base64Encode(this string plainText)
        {
            // Text is encoded as UTF-8 before Base64, so "é" yields "w6k=".
            return EncodeManager.Base64Encode(plainText);
        }

        ///<summary>
        ///Returns the requested plain text string decoded from this base64 encoded input string.
        ///</summary>
        ///<param name="base64EncodedData">The input.</param>
        ///<returns>The decoded result.</returns>
        public static string Base64Decode(this string base64EncodedData)
        {
            // Throws FormatException on input that is not valid Base64.
            return EncodeManager.Base64Decode(base64EncodedData);
        }

        /// <summary>
        /// Computes a SHA256 hash from a string.
        /// </summary>
        public static string ToSha256(this string plainText)
        {
            // Gives 64 lowercase hex characters of the UTF-8 bytes.
            return EncodeManager.ComputeSha256Hash(plainText);
        }

        /// <summary>
        /// Gets the date string in the format used for the communication.
        /// </summary>
        public static string GetCommunicationString(this DateTime date)
        {
            // The invariant culture keeps ':' and the Gregorian year whatever the current culture,
            // as FromCommunicationString expects. The offset and milliseconds are dropped.
            return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the date string in the format that can be used for file system object names.
        /// </summary>
        public static string ToFileSystemString(this DateTime date)
        {
            // Colons and spaces are replaced because they are not allowed in Windows file names.
            // Example: 2024-03-05_14-07-09.
            return date.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Determines whether a value is between two values.
        /// </summary>
        public static bool IsBetween<T>(this T value, T min, T max)
            where T : IComparable
        {
            // Both ends are inclusive. The value is compared against min from min's side, so a
            // null min throws.
            return min.CompareTo(value) <= 0 && value.CompareTo(max) <= 0;
        }

        /// <summary>
        /// Takes the first item of the list, removes it from the list and returns it.
        /// 
        /// Returns the default value for <typeparamref name="T"/> if the list count is 0.
        /// </summary>
        public static T Shift<T>(this List<T> list)
        {
            // Returns default on an empty list, so for reference types a null in the list cannot
            // be told apart from an empty list.
            if (list.Count <= 0)
            {
                return default(T);
            }

            T firstElement = list[0];
            // RemoveAt(0) shifts every remaining item, so each call is O(n).
            list.RemoveAt(0);
            return firstElement;
        }

    }
}
