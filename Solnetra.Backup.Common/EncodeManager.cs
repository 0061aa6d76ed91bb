/*
 * Turns text, byte arrays, files and streams into SHA-256 digests written as lowercase hex, and
 * converts text to and from Base64 over UTF-8. Every hash overload ends in
 * ConvertBytesHashToString, so they all give the same 64-character form for the same bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Solnetra.Backup.Common
{
    public class EncodeManager
    {
        /// <summary>
        /// BitConverter gives uppercase pairs joined by dashes, so bytes 0xAB and 0x01 become
        /// "AB-01", then "ab01".
        /// </summary>
        private static string ConvertBytesHashToString(byte[] hash)
        {
            return BitConverter.ToString(hash)
                .Replace("-", string.Empty)
                .ToLower();
        }

        public static string ComputeFileSha256Hash(string filePath)
        {
            if (!File.Exists(filePath))
                throw new FileNotFoundException(filePath);

            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return ComputeFileSha256Hash(fs);
            }
        }

        public static string ComputeFileSha256Hash(Stream stream)
        {
            // Rewinding makes the digest cover the whole stream whatever its current position. A
            // stream that cannot seek is hashed from where it stands.
            if (stream.CanSeek) 
                stream.Seek(0, SeekOrigin.Begin);

            using (SHA256Managed sha256 = new SHA256Managed())
            {
                byte[] computedHash = sha256.ComputeHash(stream);

                return ConvertBytesHashToString(computedHash);
            }
        }

        public static string ComputeSha256Hash(string input)
        {
            // Text is hashed as its UTF-8 bytes, so the result matches ComputeSha256Hash(byte[])
            // on those bytes.
            byte[] data = Encoding.UTF8.GetBytes(input);

            using (SHA256Managed sha256 = new SHA256Managed())
            {
                byte[] computedHash = sha256.ComputeHash(data);

                return ConvertBytesHashToString(computedHash);
            }
        }

        public static string ComputeSha256Hash(byte[] input)
        {
            using (SHA256Managed sha256 = new SHA256Managed())
            {
                byte[] computedHash = sha256.ComputeHash(input);

                return ConvertBytesHashToString(computedHash);
            }
        }

        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        public static string Base64Decode(string base64EncodedData)
        {
            // Throws FormatException when the input is not valid Base64.
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }

    }
}
